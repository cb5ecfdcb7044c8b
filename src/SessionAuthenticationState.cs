/*
 * Holds per-session state for a multi-step login: a current page plus a linked-list queue of
 * further pages, each carrying parameters, advanced by pageCompleted(). Callers push pages onto
 * either end of the queue until setAuthenticated() stores an id and token, which it allows only
 * once the queue is empty. From then on getCurrentPage() resolves to the authenticated page.
 * Public methods except ToString and MemberwiseClone are synchronized on the instance and first
 * check that destroy() has not run; destroy() releases the token and every queued
 * DestroyableParameter, and all checked calls then throw IllegalStateException.
 */
using System.Runtime.CompilerServices;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using java.util;
using AccessToken = com.obrotro.authentication.tokens.AccessToken;

namespace com.obrotro.authentication.web
{
	[JavaFlags(0x30)]
	public sealed class SessionAuthenticationState
	{
		/// <summary>
		/// Pairs a page name, without extension, with the caller's parameters object; ToString
		/// shows only the name.
		/// </summary>
		[JavaFlags(0x2A)]
		private class QueueEntry
		{
			private string pageName;
			[JavaFlags(0x2)]
			public object parameters;

			public QueueEntry(string pageName, object parameters)
			{
				this.pageName = pageName;
				this.parameters = parameters;
			}

			public virtual string getPageName()
			{
				return pageName;
			}

			public virtual object getParameters()
			{
				return parameters;
			}

			public override string ToString()
			{
				return pageName;
			}

			[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			[JavaFlags(0x408005)]
			public virtual object MemberwiseClone()
			{
				com.ms.vjsharp.lang.ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
		}

		/// <summary>
		/// Pages still to show after currentPage; pageCompleted() sets it to null once it finds it
		/// empty, and later pageCompleted() calls then do nothing.
		/// </summary>
		private LinkedList queue;
		/// <summary>
		/// Starts as the login page; it is null once the queue runs out or after destroy(), and
		/// getParameters() then throws.
		/// </summary>
		private SessionAuthenticationState.QueueEntry currentPage;
		private bool sslRequired;
		private string authenticatedPage;
		private string pageExtension;
		private bool destroyed;
		private string initialURL;
		private string authId;
		private AccessToken accessToken;

		/// <summary>
		/// Starts unauthenticated, with the login page current and an empty queue; pageExtension is
		/// appended to every name that getCurrentPage() returns.
		/// </summary>
		[JavaFlags(0x0)]
		public SessionAuthenticationState(bool sslRequired, string authenticatedPage, string pageExtension, string loginPage) : base()
		{
			queue = new LinkedList();
			currentPage = new SessionAuthenticationState.QueueEntry(loginPage, null);
			this.sslRequired = sslRequired;
			this.authenticatedPage = authenticatedPage;
			this.pageExtension = pageExtension;
			destroyed = false;
			initialURL = null;
			authId = null;
			accessToken = null;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		[JavaFlags(0x20)]
		public void addPageToQueueHead(string pageName, object parameters)
		{
			assertNotDestroyed();
			if (isAuthenticated())
			{
				throw new java.lang.IllegalStateException("Already authenticated");
			}
			// Head insertion makes this the page pageCompleted() moves to next, ahead of any
			// already queued.
			queue.addFirst(new SessionAuthenticationState.QueueEntry(pageName, parameters));
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		[JavaFlags(0x20)]
		public void addPageToQueueTail(string pageName, object parameters)
		{
			assertNotDestroyed();
			if (isAuthenticated())
			{
				throw new java.lang.IllegalStateException("Already authenticated");
			}
			// Tail insertion puts this page after every page already queued.
			queue.addLast(new SessionAuthenticationState.QueueEntry(pageName, parameters));
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		[JavaFlags(0x20)]
		public object getParameters()
		{
			assertNotDestroyed();
			if (currentPage == null)
			{
				throw new java.lang.IllegalStateException("No current page");
			}
			return currentPage.getParameters();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		[JavaFlags(0x20)]
		public string getCurrentPage()
		{
			assertNotDestroyed();
			if (isAuthenticated())
			{
				// For example, authenticatedPage "home" and pageExtension "aspx" give "home.aspx",
				// whatever currentPage holds.
				return new java.lang.StringBuffer().append(authenticatedPage).append(".").append(pageExtension).ToString();
			}
			if (currentPage == null)
			{
				throw new java.lang.IllegalStateException("No current page");
			}
			return new java.lang.StringBuffer().append(currentPage.getPageName()).append(".").append(pageExtension).ToString();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		[JavaFlags(0x20)]
		public void pageCompleted()
		{
			assertNotDestroyed();
			if (queue == null)
			{
				return;
			}
			// With queue [a, b], the first call makes a current and leaves [b], the second makes b
			// current, and the third clears both queue and currentPage.
			if (queue.size() > 0)
			{
				currentPage = (SessionAuthenticationState.QueueEntry)queue.removeFirst();
			}
			else
			{
				queue = null;
				currentPage = null;
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		[JavaFlags(0x20)]
		public string getAuthId()
		{
			assertNotDestroyed();
			return authId;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		[JavaFlags(0x20)]
		public AccessToken getAccessToken()
		{
			assertNotDestroyed();
			return accessToken;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		[JavaFlags(0x20)]
		public bool isAuthenticated()
		{
			assertNotDestroyed();
			// Both values must be set; setAuthenticated() sets them together and destroy() clears
			// them.
			if (authId == null || accessToken == null)
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		[JavaFlags(0x20)]
		public void setAuthenticated(string newAuthId, AccessToken newAccessToken)
		{
			assertNotDestroyed();
			if (isAuthenticated())
			{
				throw new java.lang.IllegalStateException("User is already authenticated");
			}
			// Authentication may finish only on the last step: the queue must be empty, or null
			// once pageCompleted() has run out.
			if (queue != null && !queue.isEmpty())
			{
				throw new java.lang.IllegalStateException("Authenticated called from a page that is not the last authentication step.");
			}
			if (newAuthId == null || newAccessToken == null)
			{
				throw new java.lang.IllegalStateException("Cannot have null parameter");
			}
			authId = newAuthId;
			accessToken = newAccessToken;
			// Clears the queue and current page, unless pageCompleted() has already done so; the queue is empty or null here.
			pageCompleted();
		}

		/// <summary>
		/// Only stored and returned here; no other code in this class reads sslRequired.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		[JavaFlags(0x20)]
		public bool getSSLRequired()
		{
			assertNotDestroyed();
			return sslRequired;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		[JavaFlags(0x20)]
		public void destroy()
		{
			// Runs before the flag is set, so a second destroy() throws instead of repeating the
			// cleanup.
			assertNotDestroyed();
			destroyed = true;
			authId = null;
			if (accessToken != null)
			{
				accessToken.destroy();
				accessToken = null;
			}
			// Drains the remaining entries so that each DestroyableParameter is destroyed, whether
			// given directly or as an element of an object[].
			while (queue != null && !queue.isEmpty())
			{
				object entryParameters = ((SessionAuthenticationState.QueueEntry)queue.removeFirst()).parameters;
				if (entryParameters is DestroyableParameter)
				{
					((DestroyableParameter)entryParameters).destroy();
				}
				if (entryParameters is object[])
				{
					object[] values = (object[])entryParameters;
					for (int i = 0; i < values.Length; i++)
					{
						if (values[i] is DestroyableParameter)
						{
							((DestroyableParameter)values[i]).destroy();
						}
					}
				}
			}
			queue = null;
			currentPage = null;
			authenticatedPage = null;
			pageExtension = null;
			initialURL = null;
		}

		/// <summary>
		/// Accepts null, and the value may be replaced any number of times, before or after
		/// authentication.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		[JavaFlags(0x20)]
		public void setInitialURL(string url)
		{
			assertNotDestroyed();
			initialURL = url;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		[JavaFlags(0x20)]
		public string getInitialURL()
		{
			assertNotDestroyed();
			return initialURL;
		}

		/// <summary>
		/// Guard that each checked public method runs first; once destroy() has set the flag, every
		/// such call throws IllegalStateException.
		/// </summary>
		private void assertNotDestroyed()
		{
			if (destroyed)
			{
				throw new java.lang.IllegalStateException("destroy() has been called on this object");
			}
		}

		/// <summary>
		/// Calls ObjectImpl.clone(this) before the base shallow copy, so any copy would share the
		/// queue, the entries and the token with this instance.
		/// </summary>
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[JavaFlags(0x408005)]
		public object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		/// <summary>
		/// Neither synchronized nor guarded, so it still works after destroy().
		/// </summary>
		[JavaFlags(0x408001)]
		public override string ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	}
}
