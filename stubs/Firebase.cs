// Stand-in for Firebase (Firebase, Firebase.Auth): the dependencies are always there, and a
// sign-in with a token, or with an email and password, signs in a user made from it.
using System;
using System.Threading.Tasks;

namespace Firebase {

	public enum DependencyStatus { Available, UnavailableOther }

	public static class FirebaseApp {
		public static Task<DependencyStatus> CheckAndFixDependenciesAsync() {
			return Task.FromResult(DependencyStatus.Available);
		}
	}

	public static class UriExtensions {
		public static string AbsoluteUrlOrEmptyString(this Uri uri) {
			return uri == null ? "" : uri.AbsoluteUri;
		}
	}
}

namespace Firebase.Auth {

	public class Credential {
		public string provider, token;
	}

	public static class FacebookAuthProvider {
		public static Credential GetCredential(string accessToken) {
			return new Credential { provider = "facebook", token = accessToken };
		}
	}

	public static class GoogleAuthProvider {
		public static Credential GetCredential(string idToken, string accessToken) {
			return new Credential { provider = "google", token = idToken };
		}
	}

	public class FirebaseUser {
		public string DisplayName, UserId;
		public Uri PhotoUrl;
	}

	public class FirebaseAuth {
		public static FirebaseAuth DefaultInstance = new FirebaseAuth();
		public FirebaseUser CurrentUser;
		public event EventHandler StateChanged;

		public Task<FirebaseUser> SignInWithCredentialAsync(Credential credential) {
			if (string.IsNullOrEmpty(credential.token)) {
				return Task.FromException<FirebaseUser>(new ArgumentException("empty " + credential.provider + " token"));
			}
			// The access token passed to `GoogleAuthProvider.GetCredential` is dropped, and no
			// server is asked. Any non-empty token signs in, and the user id is made from the
			// provider and the token.
			return SignIn(new FirebaseUser { DisplayName = credential.provider + " player", UserId = credential.provider + ":" + credential.token });
		}

		public Task<FirebaseUser> SignInWithEmailAndPasswordAsync(string email, string password) {
			if (string.IsNullOrEmpty(email) || string.IsNullOrEmpty(password)) {
				return Task.FromException<FirebaseUser>(new ArgumentException("email and password are needed"));
			}
			return SignIn(new FirebaseUser { DisplayName = email, UserId = "email:" + email });
		}

		public void SignOut() {
			CurrentUser = null;
			StateChanged?.Invoke(this, EventArgs.Empty);
		}

		Task<FirebaseUser> SignIn(FirebaseUser user) {
			CurrentUser = user;
			// `StateChanged` fires before the task is returned, and the task is already complete,
			// whereas Firebase completes sign-in after a server round trip.
			StateChanged?.Invoke(this, EventArgs.Empty);
			return Task.FromResult(user);
		}
	}
}
