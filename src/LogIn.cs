/*
 * Signs a player in through Firebase with a Facebook or Google account, or with an email and
 * password, and rewards a social sign-in through the character creator. Start waits for the
 * Firebase dependency check, then InitializeFirebase sets up the shared auth instance and the
 * Facebook SDK. auth stays null until then, so no sign-in or Logout call may run earlier. The
 * click handlers set isFaceBook or isGoogle, get a provider token and exchange it for a Firebase
 * credential. On success SignOutAndSaveCharacter signs out of every provider again and saves the
 * character with the sign-in bonus flag set.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Firebase;
using Firebase.Auth;
using Google;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

public class LogIn : MonoBehaviour {

	public characterCreatorScript CharacterCreator;
	public GameObject DialogFailed, img_menu, LoginMenu;

	/// <summary>
	/// These record which provider the current sign-in went through, and Logout reads them to
	/// choose which SDK to sign out of. Only Start resets them to false.
	/// </summary>
	private bool isFaceBook, isGoogle;
	private FirebaseAuth auth;
	private FirebaseUser user;
	private GoogleSignInConfiguration configuration;
	/// <summary>
	/// Starts as UnavailableOther and is replaced by the result of the dependency check in Start.
	/// </summary>
	private DependencyStatus dependencyStatus = DependencyStatus.UnavailableOther;
	private string webClientId = "YOUR_WEB_CLIENT_ID.apps.googleusercontent.com";

	private void Awake() {
		// Requests an ID token only; OnGoogleSignIn assigns its own fuller configuration before
		// every attempt.
		configuration = new GoogleSignInConfiguration {
			WebClientId = webClientId,
			RequestIdToken = true
		};
	}

	private void Start() {
		DialogFailed.SetActive (false);
		isFaceBook = false;
		isGoogle = false;

		// Initialize Firebase
		FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task => {
			dependencyStatus = task.Result;
			// The check runs asynchronously, and only an Available status leads to
			// InitializeFirebase. Otherwise auth is never set and the sign-in methods cannot be
			// used.
			if (dependencyStatus == DependencyStatus.Available) {
				Debug.Log("Firebase initializing...");
				InitializeFirebase ();
			} else {
				Debug.Log("Could not resolve all Firebase dependencies: " + dependencyStatus);
			}
		});
	}

	private void Update() {
	}

	private void InitializeFirebase() {
		auth = FirebaseAuth.DefaultInstance;
		auth.StateChanged += AuthStateChanged;
		// Calling the handler once by hand covers the auth state that existed before subscribing.
		AuthStateChanged(this, null);

		// Connect Facebook
		if (!FB.IsInitialized) {
			// On first use the SDK is initialised with InitCallback and OnHideUnity; if it is
			// already initialised, only the app activation is reported.
			FB.Init (InitCallback, OnHideUnity);
		} else {
			FB.ActivateApp ();
		}
	}

	// Facebook auth after sign in event
	private void FacebookAuth(string accessToken) {
		// Exchanges the Facebook access token for a Firebase credential. A canceled or faulted
		// sign-in shows DialogFailed and returns before CurrentUser is read.
		Credential credential = FacebookAuthProvider.GetCredential(accessToken);

		auth.SignInWithCredentialAsync(credential).ContinueWith(task => {
			if (task.IsCanceled) {
				DialogFailed.SetActive(true);
				Debug.Log("SignInWithCredentialAsync was canceled.");
				return;
			}
			if (task.IsFaulted) {
				DialogFailed.SetActive(true);
				Debug.Log("SignInWithCredentialAsync encountered an error: " + task.Exception);
				return;
			}
			user = auth.CurrentUser;
			Debug.Log(String.Format("User signed in successfully: {0} ({1})",user.DisplayName, user.UserId));
			Debug.Log("PhotoUrl:" + user.PhotoUrl.AbsoluteUrlOrEmptyString());
			SignOutAndSaveCharacter ();
		});
	}

	private void InitCallback() {
		Debug.Log ("FB Init done.");
		if (FB.IsLoggedIn) {
			Debug.Log ("FB Logged In.");
			// AccessToken class will have session details
			Debug.Log (AccessToken.CurrentAccessToken.ToString ());
			// User is logged, relog to Firebase
			if (PlayerPrefs.GetInt (Utils.LOGGED) == Utils.FB) {
				// An existing Facebook session is reused only when the stored login type equals
				// Utils.FB.
				FacebookAuth (AccessToken.CurrentAccessToken.TokenString);
			} else {
				Debug.Log ("User not yet loged FB or loged out");
			}
		} else {
			Debug.Log ("User cancelled login");
		}
	}

	// Facebook
	private void OnHideUnity(bool isGameShown) {
		// Freezes game time while the Facebook SDK hides the game and restores normal speed when
		// the game is shown again.
		if (!isGameShown) {
			// Pause the game - we will need to hide
			Time.timeScale = 0;
		} else {
			// Resume the game - we're getting focus again
			Time.timeScale = 1;
		}
	}

	// Firebase auth state changed event
	private void AuthStateChanged(object sender, System.EventArgs eventArgs) {
		Debug.Log ("Auth State Changed");
	}

	// Firebase sign in with email and password
	public Task SigninAsync(string email, string pwd) {
		Debug.Log (String.Format("Attempting to sign in as {0}...", email));
		// The returned task is the continuation, so an exception rethrown by
		// HandleEmailSigninResult reaches whoever awaits SigninAsync. Unlike the social paths,
		// success here neither signs out nor saves the character.
		return auth.SignInWithEmailAndPasswordAsync(email, pwd).ContinueWith(HandleEmailSigninResult);
	}

	// Firebase email sign in callback, only local debug operation
	private void HandleEmailSigninResult(Task<FirebaseUser> authTask) {
		if (authTask.IsCanceled) {
			throw new TaskCanceledException(authTask);
		}
		if (authTask.IsFaulted) {
			throw authTask.Exception;
		}
		Debug.Log ("Email signin done.");
		user = auth.CurrentUser;
		if (user != null) {
			Debug.Log ("User:" + user.DisplayName);
			Debug.Log ("PhotoUrl:" + user.PhotoUrl);
		} else {
			Debug.Log ("User is null.");
		}
	}

	///
	/// <summary>Google sign in</summary>
	///
	public void GoogleSignIn_Click() {
		isGoogle = true;
		OnGoogleSignIn ();
	}

	// Connect, Google sign in
	private void OnGoogleSignIn() {
		// The configuration is rebuilt on every attempt and also asks for an auth code and the
		// email.
		GoogleSignIn.Configuration = new GoogleSignInConfiguration {
			RequestIdToken = true,
			RequestAuthCode = true,
			RequestEmail = true,
			WebClientId = webClientId
		};
		Task<GoogleSignInUser> signIn = GoogleSignIn.DefaultInstance.SignIn();
		TaskCompletionSource<FirebaseUser> signInCompleted = new TaskCompletionSource<FirebaseUser> ();
		signIn.ContinueWith (task => {
			if (task.IsCanceled) {
				DialogFailed.SetActive(true);
				signInCompleted.SetCanceled();
			} else if (task.IsFaulted) {
				// A failure of the Google step shows DialogFailed, while a failure of the later
				// Firebase step only records the exception in signInCompleted.
				DialogFailed.SetActive(true);
				signInCompleted.SetException(task.Exception);
			} else {
				// Only the Google ID token is passed; the access token argument is null.
				Credential credential = GoogleAuthProvider.GetCredential(task.Result.IdToken, null);
				auth.SignInWithCredentialAsync(credential).ContinueWith(authTask => {
					if(authTask.IsCanceled) {
						signInCompleted.SetCanceled();
					} else if(authTask.IsFaulted) {
						signInCompleted.SetException(authTask.Exception);
					} else {
						// SetResult authTask.Result
						signInCompleted.SetResult(authTask.Result);
						// Runs after the completion source is set, so the sign-out inside
						// SignOutAndSaveCharacter always follows a successful Firebase sign-in.
						SignOutAndSaveCharacter ();
					}
				});
			}
		});
	}

	///
	/// <summary>Facebook sign in</summary>
	///
	public void FacebookSignIn_Click() {
		isFaceBook = true;
		OnFacebookSignIn ();
	}

	// Connect, Facebook sign in
	private void OnFacebookSignIn() {
		var permissions = new List<string>();
		permissions.Add ("public_profile");
		permissions.Add ("email");
		// Asks only for the public profile and email permissions; the outcome arrives in
		// OnFacebookAuthenticationFinished.
		FB.LogInWithReadPermissions (permissions, OnFacebookAuthenticationFinished);
	}

	// Facebook authentication callback, if successful call FacebookAuth
	private void OnFacebookAuthenticationFinished(IResult result) {
		// Success is judged by FB.IsLoggedIn rather than by the IResult passed in.
		if (FB.IsLoggedIn) {
			Debug.Log ("FB Logged In.");
			Debug.Log ("Start Firebase Auth");
			Debug.Log ("ImageUrl: " + String.Format("https://graph.facebook.com/{0}/picture?type=large&width=100&height=100", AccessToken.CurrentAccessToken.UserId));
			FacebookAuth (AccessToken.CurrentAccessToken.TokenString);
		} else {
			DialogFailed.SetActive (true);
			Debug.Log ("User cancelled login");
		}
	}

	///
	/// <summary>Helper functions</summary>
	///
	private void ShowCharacterCreatorItems() {
		//Create Scene - Show create objects
		img_menu.SetActive(true);
	}
	/// <summary>
	/// Signs out before setting SignInBonus and saving, so the accounts are held only long enough
	/// to complete one sign-in.
	/// </summary>
	private void SignOutAndSaveCharacter() {
		// Logout from Firebase and FB or Google
		Logout ();
		// Give out money and XP
		CharacterCreator.SignInBonus = true;
		// Save character
		CharacterCreator.Save ();
	}

	// User logout from firebase, FB, Google
	public void Logout() {
		// Sign Out auth
		auth.SignOut ();
		// Facebook logout
		if (isFaceBook) {
			// isFaceBook is checked first, so if both flags were set in one session only Facebook
			// is signed out.
			FB.LogOut ();
		} else if(isGoogle) {
			// Google logout
			GoogleSignIn.DefaultInstance.SignOut();
		}
	}
}
