/*
 * Declares the contract for a page-by-page authentication flow: queued pages with parameters, the
 * current page, authenticated state with its access token, the initial URL, and teardown.
 */
using com.ms.vjsharp.cor;
using AccessToken = com.obrotro.authentication.tokens.AccessToken;

namespace com.obrotro.authentication.web
{
	[JavaInterface()]
	public interface AuthenticationState
	{
		void addPageToQueueHead(string pageName, object parameters);
		
		void addPageToQueueTail(string pageName, object parameters);
		
		object getParameters();
		
		string getCurrentPage();
		
		void pageCompleted();
		
		bool isAuthenticated();
		
		void setAuthenticated(AccessToken token);
		
		AccessToken getAccessToken();
		
		void destroy();

		void setInitialURL(string url);

		string getInitialURL();
	}
}
