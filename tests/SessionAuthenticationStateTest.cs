/*
 * xUnit tests for SessionAuthenticationState cover the page queue, the rule that authentication
 * happens only on the last step, refusal messages, what destroy reaches, and the initial URL and
 * SSL flag. Each test builds a fresh state through newState. Refusals are checked through
 * assertRefused by their exact IllegalStateException message.
 */
using com.obrotro.authentication.tokens;
using java.lang;
using Xunit;

namespace com.obrotro.authentication.web.tests
{
	public class SessionAuthenticationStateTest
	{
		/// <summary>
		/// Implements both interfaces so one class serves as access token and as queued parameter,
		/// recording whether destroy was called.
		/// </summary>
		private class Token : AccessToken, DestroyableParameter
		{
			public bool destroyed;

			public void destroy()
			{
				destroyed = true;
			}
		}

		private static SessionAuthenticationState newState()
		{
			// The first page is the login name joined to the extension, login.jsp, and
			// authentication leads to home.jsp.
			return new SessionAuthenticationState(true, "home", "jsp", "login");
		}

		private static void assertRefused(string message, System.Action call)
		{
			// Compares the whole message, so any change in a refusal's wording fails the test.
			Assert.Equal(message, Assert.Throws<IllegalStateException>(call).Message);
		}

		[Fact]
		public void pagesAreTakenFromTheQueueInOrder()
		{
			SessionAuthenticationState state = newState();
			Assert.Equal("login.jsp", state.getCurrentPage());
			state.addPageToQueueTail("password", "p");
			// Head insertion overtakes the earlier tail entry, so user comes before password.
			state.addPageToQueueHead("user", "u");
			state.pageCompleted();
			Assert.Equal("user.jsp", state.getCurrentPage());
			Assert.Equal("u", state.getParameters());
			state.pageCompleted();
			Assert.Equal("password.jsp", state.getCurrentPage());
			Assert.Equal("p", state.getParameters());
			state.pageCompleted();
			// After the last queued page completes there is no current page, and both getters
			// refuse.
			assertRefused("No current page", () => state.getCurrentPage());
			assertRefused("No current page", () => state.getParameters());
		}

		[Fact]
		public void lastStepAuthenticates()
		{
			SessionAuthenticationState state = newState();
			Token token = new Token();
			state.setAuthenticated("alice", token);
			Assert.True(state.isAuthenticated());
			Assert.Equal("alice", state.getAuthId());
			Assert.Same(token, state.getAccessToken());
			Assert.Equal("home.jsp", state.getCurrentPage());
		}

		[Fact]
		public void authenticationRefusals()
		{
			SessionAuthenticationState state = newState();
			state.addPageToQueueTail("password", null);
			// Refused while password is still queued; after pageCompleted it becomes the last
			// step.
			assertRefused("Authenticated called from a page that is not the last authentication step.", () => state.setAuthenticated("alice", new Token()));
			state.pageCompleted();
			assertRefused("Cannot have null parameter", () => state.setAuthenticated(null, new Token()));
			assertRefused("Cannot have null parameter", () => state.setAuthenticated("alice", null));
			// The null refusals leave the state unauthenticated.
			Assert.False(state.isAuthenticated());
			state.setAuthenticated("alice", new Token());
			assertRefused("User is already authenticated", () => state.setAuthenticated("bob", new Token()));
			// Once authenticated, no page can be queued at either end.
			assertRefused("Already authenticated", () => state.addPageToQueueTail("more", null));
			assertRefused("Already authenticated", () => state.addPageToQueueHead("more", null));
		}

		[Fact]
		public void destroyReachesTokenAndQueuedParameters()
		{
			SessionAuthenticationState authenticated = newState();
			Token token = new Token();
			authenticated.setAuthenticated("alice", token);
			authenticated.destroy();
			Assert.True(token.destroyed);
			assertRefused("destroy() has been called on this object", () => authenticated.getAccessToken());
			assertRefused("destroy() has been called on this object", () => authenticated.destroy());

			SessionAuthenticationState pending = newState();
			Token current = new Token(), single = new Token(), inArray = new Token();
			// This parameter belongs to the page made current by pageCompleted, and destroy leaves
			// it alone while reaching both still-queued parameters, including the one inside an
			// object array.
			pending.addPageToQueueTail("current", current);
			pending.pageCompleted();
			pending.addPageToQueueTail("single", single);
			pending.addPageToQueueTail("array", new object[] { "x", inArray });
			pending.destroy();
			Assert.False(current.destroyed);
			Assert.True(single.destroyed);
			Assert.True(inArray.destroyed);
		}

		[Fact]
		public void initialUrlAndSslSetting()
		{
			SessionAuthenticationState state = newState();
			state.setInitialURL("/account");
			Assert.Equal("/account", state.getInitialURL());
			Assert.True(state.getSSLRequired());
		}
	}
}
