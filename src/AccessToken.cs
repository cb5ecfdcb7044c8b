/*
 * Access-token contract; destroying a session state calls destroy on its token.
 */
using com.ms.vjsharp.cor;

namespace com.obrotro.authentication.tokens
{
	[JavaInterface()]
	public interface AccessToken
	{
		void destroy();
	}
}
