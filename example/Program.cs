/*
 * Walks one SessionAuthenticationState through a queued login and a second one through
 * destruction, printing each step. The nested classes only print when destroyed, so the output
 * shows which objects destroy reaches.
 */
using System;
using com.obrotro.authentication.tokens;
using com.obrotro.authentication.web;

namespace com.obrotro.authentication.example
{
	public class Program
	{
		private class Token : AccessToken
		{
			public void destroy()
			{
				Console.WriteLine("access token destroyed");
			}
		}

		private class Secret : DestroyableParameter
		{
			public void destroy()
			{
				Console.WriteLine("queued secret destroyed");
			}
		}

		public static void Main(string[] args)
		{
			// As the tests show, these arguments make login.jsp the first current page and make
			// getSSLRequired return true.
			SessionAuthenticationState state = new SessionAuthenticationState(true, "home", "jsp", "login");
			Console.WriteLine("current page: " + state.getCurrentPage());
			state.addPageToQueueTail("password", "user=alice");
			// Head insertion puts captcha ahead of the password page queued just before it.
			state.addPageToQueueHead("captcha", "challenge=42");
			Console.WriteLine("queued password at the tail and captcha at the head");
			state.pageCompleted();
			Console.WriteLine("current page: " + state.getCurrentPage() + ", parameters: " + state.getParameters());
			try
			{
				// Refused because password is still queued, so this is not the last step.
				state.setAuthenticated("alice", new Token());
			}
			catch (java.lang.IllegalStateException e)
			{
				Console.WriteLine("refused: " + e.Message);
			}
			state.pageCompleted();
			Console.WriteLine("current page: " + state.getCurrentPage() + ", parameters: " + state.getParameters());
			// The queue is now empty, so this succeeds and the current page becomes home.jsp.
			state.setAuthenticated("alice", new Token());
			Console.WriteLine("authenticated: " + state.isAuthenticated() + ", identity: " + state.getAuthId());
			Console.WriteLine("current page: " + state.getCurrentPage());
			state.setInitialURL("/account/settings");
			Console.WriteLine("initial URL: " + state.getInitialURL());
			// Calls destroy on the held token.
			state.destroy();

			SessionAuthenticationState pending = new SessionAuthenticationState(true, "home", "jsp", "login");
			// The Secret inside the queued object array is still reached by destroy below.
			pending.addPageToQueueTail("otp", new object[] { "user=bob", new Secret() });
			Console.WriteLine("second state: otp queued with a secret, destroying");
			pending.destroy();
		}
	}
}
