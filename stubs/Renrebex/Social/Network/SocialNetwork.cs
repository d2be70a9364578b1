// Stands in for the maker framework's social sign-in (Renrebex.Social.Network): the plugin is
// available but nobody is logged in; a login attempt is only counted, and only a test's own
// SignIn call logs a user in. An invite is sent only while a user is logged in.
using System;

namespace Renrebex.Social.Network
{
	public class SocialFriend
	{
		public string Id { get; private set; }

		public SocialFriend (string id, string name)
		{
			Id = id;
		}
	}

	public class SocialHelper
	{
		public bool Available { get; set; } = true;

		public bool NativeInviteSupport { get; } = true;

		/// <summary>
		/// The logged-in user, null while nobody is logged in.
		/// </summary>
		public SocialFriend User { get; private set; }

		public bool LoggedIn {
			get { return User != null; }
		}

		public int LogInAttempts { get; private set; }

		public int InviteCount { get; private set; }

		/// <summary>
		/// Raised when a user logs in.
		/// </summary>
		public event Action OnLoginStateChanged;

		/// <summary>
		/// Raised when an invite is sent.
		/// </summary>
		public event Action OnInviteSent;

		/// <summary>
		/// Starts a login that this stand-in never completes.
		/// </summary>
		public void LogIn ()
		{
			LogInAttempts++;
		}

		/// <summary>
		/// Logs the user in (for tests).
		/// </summary>
		public void SignIn (SocialFriend user)
		{
			User = user;
			if (OnLoginStateChanged != null) {
				OnLoginStateChanged ();
			}
		}

		/// <summary>
		/// Counts the invite; it fails while nobody is logged in.
		/// </summary>
		public void InviteFriends ()
		{
			InviteCount++;
			if (LoggedIn && OnInviteSent != null) {
				OnInviteSent ();
			}
		}
	}

	public class SocialNetwork
	{
		public SocialHelper SocialHelper { get; } = new SocialHelper ();
	}
}
