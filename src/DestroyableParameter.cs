/*
 * Marks a page parameter that SessionAuthenticationState.destroy() releases, whether it is queued
 * alone or inside an object array.
 */
using com.ms.vjsharp.cor;

namespace com.obrotro.authentication.web
{
	[JavaInterface()]
	public interface DestroyableParameter
	{
		void destroy();
	}
}
