using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A run of the game through the example's host, with PlayerPrefs in memory.
class Game {
	public readonly Host host = new Host();
	readonly StringWriter output = new StringWriter();

	// A first start: nothing saved yet.
	public Game() {
		Restart(true);
	}

	// A player who made a character earlier and comes back after later play saved these
	// key/value pairs.
	public static Game Returning(params object[] saved) {
		Game game = new Game();
		game.Type("Save");
		for (int i = 0; i < saved.Length; i += 2) {
			PlayerPrefs.SetString((string)saved[i], saved[i + 1].ToString());
		}
		game.Restart(false);
		return game;
	}

	// The scripts' and stand-ins' statics as a new run of the app has them.
	static readonly Dictionary<FieldInfo, object> startValues = new Dictionary<FieldInfo, object>();

	static Game() {
		foreach (Type t in typeof(mainSceneScript).Assembly.GetTypes().Concat(typeof(GameObject).Assembly.GetTypes()).Where(t => !t.ContainsGenericParameters)) {
			RuntimeHelpers.RunClassConstructor(t.TypeHandle);
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly)) {
				startValues[f] = f.GetValue(null);
			}
		}
	}

	// The app starts again from the splash, with fresh statics (a new object in place of each
	// shared one), keeping PlayerPrefs unless they are wiped.
	public void Restart(bool wipePrefs, int frames = 150) {
		foreach (KeyValuePair<FieldInfo, object> start in startValues) {
			object v = start.Value;
			if (wipePrefs || start.Key.DeclaringType != typeof(PlayerPrefs)) {
				start.Key.SetValue(null, v == null || v is string || v.GetType().IsValueType ? v : Activator.CreateInstance(v.GetType()));
			}
		}
		Console.SetOut(output);
		host.Open("splashScene");
		host.Frames(frames);
	}

	// The player comes back after the saved end time of a shift or a sleep has passed.
	public void ComeBackAfterEndTime() {
		PlayerPrefs.SetString("timeRemaining", DateTime.Now.AddMinutes(-1).ToBinary().ToString());
		Restart(false);
		host.Frames(100);
	}

	// Each line is typed, then 3 seconds of frames pass.
	public void Type(params string[] lines) {
		foreach (string line in lines) {
			host.Type(line);
			host.Frames(150);
		}
	}

	public string Output {
		get { return output.ToString(); }
	}

	public T Script<T>() {
		return host.scripts.OfType<T>().First();
	}

	public static string Text(string name) {
		return GameObject.Find(name).GetComponent<Text>().text;
	}

	public static Image Image(string name) {
		return GameObject.Find(name).GetComponent<Image>();
	}

	public static Vector2 Position(string name) {
		return GameObject.Find(name).transform.localPosition;
	}

	public static bool Shown(string name) {
		return GameObject.openScene.Any(o => o.name == name);
	}

	public static DateTime SavedTime(string key) {
		return DateTime.FromBinary(long.Parse(PlayerPrefs.GetString(key)));
	}

	// Minutes from now to the fire time of the last notification sent with this title.
	public double NotifiedIn(string title) {
		string line = Output.Split('\n').Last(l => l.StartsWith("Notification: " + title + " /"));
		return (DateTime.Parse(line.Substring(line.LastIndexOf(" at ") + 4)) - DateTime.Now).TotalMinutes;
	}
}
