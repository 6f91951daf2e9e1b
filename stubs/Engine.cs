// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement,
// UnityEngine.SocialPlatforms): only what the scripts call and what the host in example/ needs.
// The open scene is a list of named objects; nothing is drawn and no asset ships, so a loaded
// resource is a blank placeholder named by its path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {

	public class Object {
		public string name;

		public static GameObject Instantiate(GameObject original) {
			// Unity's `Instantiate` copies the original's components and fields. This stub returns
			// a fresh, empty object that only has the clone name.
			return new GameObject(original.name + "(Clone)");
		}

		public static void DontDestroyOnLoad(Object target) {
			// Unity also keeps the `GameObject` of a component passed as the target. This stub
			// ignores any target that is not a `GameObject`.
			GameObject go = target as GameObject;
			if (go != null) {
				go.kept = true;
			}
		}
	}

	public class GameObject : Object {
		// The open scene's objects; the host drops all but the kept ones when it opens a scene.
		public static List<GameObject> openScene = new List<GameObject>();
		public bool kept;
		public bool activeSelf = true;
		public List<Component> components = new List<Component>();

		// A placeholder outside the scene, as Resources gives.
		public GameObject() {}

		public GameObject(string name) {
			this.name = name;
			openScene.Add(this);
		}

		// The unwritten scene holds an object of each name a script looks up.
		public static GameObject Find(string name) {
			// Unity's `Find` searches only active objects and returns null when there is no match.
			// This stub also finds inactive objects and creates one when nothing matches.
			return openScene.FirstOrDefault(o => o.name == name) ?? new GameObject(name);
		}

		public void SetActive(bool value) {
			activeSelf = value;
		}

		public Transform transform {
			get { return GetComponent<Transform>(); }
		}

		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public Component GetComponent(Type type) {
			// Unity returns null for a missing component. This stub adds one and returns it, so
			// `GetComponent` never gives null here.
			return components.FirstOrDefault(type.IsInstanceOfType) ?? AddComponent(type);
		}

		public T GetComponent<T>() where T : Component {
			return (T)GetComponent(typeof(T));
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component {}

	public class Transform : Component {
		public Vector2 localPosition;
		public Vector2 localScale = new Vector2(1f, 1f);
	}

	public class Animation : Component {
		public string clip;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public void Play(string animation) {
			clip = animation;
		}

		public AnimationState this[string animation] {
			get {
				if (!states.ContainsKey(animation)) {
					states[animation] = new AnimationState();
				}
				return states[animation];
			}
		}
	}

	public class AnimationState {
		public float speed = 1f;
		public float normalizedTime;
	}

	public class AudioSource : Component {
		public bool isPlaying;

		public void Play() {
			isPlaying = true;
		}

		public void Stop() {
			isPlaying = false;
		}
	}

	public class Sprite : Object {}

	public class GUISkin : Object {}

	public static class Resources {
		public static Object Load(string path, Type type) {
			// Unity's `Resources.Load` returns null for a path with no asset. This stub always
			// returns a new blank object named by the path.
			Object placeholder = (Object)Activator.CreateInstance(type);
			placeholder.name = path;
			return placeholder;
		}

		public static T Load<T>(string path) where T : Object {
			return (T)Load(path, typeof(T));
		}
	}

	public static class Application {
		// Read by the host, which ends the run.
		public static bool quit;

		public static void LoadLevel(string name) {
			SceneManager.LoadScene(name);
		}

		public static void Quit() {
			quit = true;
		}

		public static void OpenURL(string url) {
			Console.WriteLine("Open URL: " + url);
		}
	}

	public static class Time {
		public static float deltaTime;
		public static float timeScale = 1f;
	}

	public static class Mathf {
		public static float Round(float f) {
			return (float)Math.Round(f);
		}
	}

	public static class Random {
		static System.Random generator = new System.Random();

		public static int Range(int min, int max) {
			return generator.Next(min, max);
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}

		public static void LogError(object message) {
			Console.WriteLine("Error: " + message);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1f) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white {
			get { return new Color(1f, 1f, 1f); }
		}

		public static Color black {
			get { return new Color(0f, 0f, 0f); }
		}

		public override string ToString() {
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}

	public struct Color32 {
		public byte r, g, b, a;

		public Color32(byte r, byte g, byte b, byte a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static implicit operator Color(Color32 c) {
			return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public override string ToString() {
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0}, {1})", x, y);
		}
	}

	// One key=value a line, in the file that the host names, or in memory only.
	public static class PlayerPrefs {
		static Dictionary<string, string> values = new Dictionary<string, string>();
		static string file;

		public static void UseFile(string path) {
			file = path;
			values = new Dictionary<string, string>();
			if (path != null && File.Exists(path)) {
				foreach (string line in File.ReadAllLines(path)) {
					int i = line.IndexOf('=');
					if (i > 0) {
						values[line.Substring(0, i)] = line.Substring(i + 1);
					}
				}
			}
		}

		public static bool HasKey(string key) {
			return values.ContainsKey(key);
		}

		public static int GetInt(string key, int defaultValue = 0) {
			int value;
			return values.ContainsKey(key) && int.TryParse(values[key], out value) ? value : defaultValue;
		}

		public static string GetString(string key) {
			return values.ContainsKey(key) ? values[key] : "";
		}

		public static void SetInt(string key, int value) {
			SetString(key, value.ToString());
		}

		public static void SetString(string key, string value) {
			values[key] = value;
			// Every set rewrites the whole file at once. Unity writes `PlayerPrefs` to disk only
			// on `Save` or at quit.
			if (file != null) {
				File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
			}
		}
	}

	// Google Play Games through Unity's social API: the local player always signs in.
	public static class Social {
		public static LocalUser localUser = new LocalUser();

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			Console.WriteLine("Achievement " + achievementID + ": " + progress + "%");
			callback(true);
		}

		public static void ReportScore(long score, string board, Action<bool> callback) {
			Console.WriteLine("Score " + score + " to " + board);
			callback(true);
		}

		public static void ShowLeaderboardUI() {
			Console.WriteLine("Leaderboard shown");
		}

		public static void ShowAchievementsUI() {
			Console.WriteLine("Achievements shown");
		}
	}
}

namespace UnityEngine.SocialPlatforms {

	public class LocalUser {
		public void Authenticate(Action<bool> callback) {
			Console.WriteLine("Google Play Games: signed in");
			callback(true);
		}
	}
}

namespace UnityEngine.SceneManagement {

	public static class SceneManager {
		// Opened by the host after the current frame.
		public static string requested;

		public static void LoadScene(string name) {
			requested = name;
		}
	}
}

namespace UnityEngine.UI {

	public class Image : Component {
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Text : Component {
		public string text = "";
		public Color color = Color.black;
	}

	public class Button : Component {
		public bool interactable = true;
	}
}
