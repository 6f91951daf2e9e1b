// Stand-in for the Facebook SDK (Facebook.Unity): init always succeeds and a login logs a player
// in, unless a test has asked that the next login be cancelled.
using System;
using System.Collections.Generic;

namespace Facebook.Unity {

	public interface IResult {}

	class LoginResult : IResult {}

	public class AccessToken {
		public static AccessToken CurrentAccessToken;
		public string TokenString, UserId;

		public override string ToString() {
			return "AccessToken " + UserId;
		}
	}

	public static class FB {
		public static bool IsInitialized, IsLoggedIn;
		// Off unless a test sets it: the player cancels the next login.
		public static bool cancelNext;

		public static void Init(Action onInit, Action<bool> onHideUnity) {
			IsInitialized = true;
			onInit();
		}

		public static void ActivateApp() {}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, Action<IResult> callback) {
			IsLoggedIn = !cancelNext;
			AccessToken.CurrentAccessToken = IsLoggedIn ? new AccessToken { TokenString = "facebook-token", UserId = "facebook-user" } : null;
			cancelNext = false;
			callback(new LoginResult());
		}

		public static void LogOut() {
			IsLoggedIn = false;
			AccessToken.CurrentAccessToken = null;
			Console.WriteLine("Facebook: logged out");
		}
	}
}
