/// <summary>
/// The PlayerPrefs key that keeps the provider the player signed in with, and its value for
/// Facebook.
/// </summary>
public class Utils {

	public const string LOGGED = "logged";
	public const int FB = 1;
}
