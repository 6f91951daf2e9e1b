// Stand-in for Google Sign-In (Google): the player signs in with an id token, unless a test has
// asked that the next sign-in be cancelled.
using System.Threading.Tasks;

namespace Google {

	public class GoogleSignInConfiguration {
		public string WebClientId;
		public bool RequestIdToken, RequestAuthCode, RequestEmail;
	}

	public class GoogleSignInUser {
		public string IdToken;
	}

	public class GoogleSignIn {
		public static GoogleSignInConfiguration Configuration;
		public static GoogleSignIn DefaultInstance = new GoogleSignIn();
		// Off unless a test sets it: the player cancels the next sign-in.
		public static bool cancelNext;

		public Task<GoogleSignInUser> SignIn() {
			if (cancelNext) {
				cancelNext = false;
				return Task.FromCanceled<GoogleSignInUser>(new System.Threading.CancellationToken(true));
			}
			return Task.FromResult(new GoogleSignInUser { IdToken = "google-id-token" });
		}

		public void SignOut() {
			System.Console.WriteLine("Google: signed out");
		}
	}
}
