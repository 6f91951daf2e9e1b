// The engine's part and no more: opens the scenes from the splash, runs frames of 0.02 s, turns
// each typed line "method [argument ...]" into a click and prints what changed on screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Acts as its own task scheduler, so any task started through Run, and any continuation that
/// resumes on it, runs on the thread that is driving the frames.
/// </summary>
public class Host : TaskScheduler {

	// Each scene is the scripts it holds, added in this order to one object; any other is empty.
	static readonly Dictionary<string, Type[]> scenes = new Dictionary<string, Type[]> {
		{ "splashScene", new[] { typeof(mainSceneScript), typeof(splashSceneScript) } },
		{ "characterCreatorScene", new[] { typeof(start_end), typeof(characterCreatorScript), typeof(LogIn) } },
		{ "cityScene", new[] { typeof(start_end), typeof(HUDScript), typeof(citySceneScript) } },
		{ "workScene", new[] { typeof(start_end), typeof(HUDScript), typeof(workScript) } },
		{ "sleepScene", new[] { typeof(start_end), typeof(HUDScript), typeof(sleepSceneScript) } },
		{ "barberScene", new[] { typeof(start_end), typeof(HUDScript), typeof(barberSceneScript) } },
		{ "gymScene", new[] { typeof(start_end), typeof(HUDScript), typeof(animPosScript) } },
	};

	/// <summary>
	/// The name passed to the latest Open; after a redirect from "startingScene" it holds the scene
	/// that was actually opened.
	/// </summary>
	public string scene;
	public List<MonoBehaviour> scripts = new List<MonoBehaviour>();
	/// <summary>
	/// Tasks handed over by QueueTask and not yet run; only Run drains them.
	/// </summary>
	readonly Queue<Task> tasks = new Queue<Task>();
	/// <summary>
	/// The last printed state of each object, keyed by object name, so Show prints only
	/// differences.
	/// </summary>
	readonly Dictionary<string, string> shown = new Dictionary<string, string>();

	public void Open(string name) {
		Console.WriteLine("== " + name);
		scene = name;
		// Objects not marked kept are dropped, and shown is cleared, so every object of the new
		// scene prints in full at the next Show.
		GameObject.openScene.RemoveAll(o => !o.kept);
		shown.Clear();
		scripts.Clear();
		// "startingScene" has no scripts of its own; it opens the city when a character exists
		// (isCreated == 1) and the creator otherwise.
		if (name == "startingScene") {
			Open(mainSceneScript.isCreated == 1 ? "cityScene" : "characterCreatorScene");
			return;
		}
		GameObject holder = new GameObject(name);
		Type[] types;
		if (scenes.TryGetValue(name, out types)) {
			scripts.AddRange(types.Select(t => (MonoBehaviour)holder.AddComponent(t)));
		}
		foreach (MonoBehaviour s in scripts) {
			// Inspector fields: the scene object named like the field, or the scene's script.
			foreach (FieldInfo f in s.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
				// Fields already set, and fields that are not Unity objects, are left alone.
				if (f.GetValue(s) != null || !typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType)) {
					continue;
				}
				if (typeof(MonoBehaviour).IsAssignableFrom(f.FieldType)) {
					// Takes the first script of the scene that fits the field's type, or null if
					// none does.
					f.SetValue(s, scripts.FirstOrDefault(f.FieldType.IsInstanceOfType));
				} else {
					GameObject go = GameObject.Find(f.Name);
					f.SetValue(s, f.FieldType == typeof(GameObject) ? go : go.GetComponent(f.FieldType));
				}
			}
		}
		// Awake runs on every script before any Start, and within each pass the scripts go in the
		// order the scenes table lists them.
		Call("Awake");
		Call("Start");
	}

	public void Frames(int count) {
		Time.deltaTime = 0.02f;
		for (int i = 0; i < count && !Application.quit; i++) {
			Call("FixedUpdate");
			Call("Update");
			// A scene asked for during a frame opens only after that frame's FixedUpdate and
			// Update have both run; the request is cleared first, so a request made while the new
			// scene starts is picked up on the next frame.
			string next = SceneManager.requested;
			SceneManager.requested = null;
			if (next != null) {
				Open(next);
			}
		}
	}

	// A click: a public method of a script of the open scene, or a public static one of a script class.
	public void Type(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return;
		}
		// Instance methods of the open scene's scripts win over static ones; the first script that
		// declares the name is used.
		MonoBehaviour target = scripts.FirstOrDefault(s => Method(s.GetType(), words[0], BindingFlags.Instance) != null);
		MethodInfo m = target != null ? Method(target.GetType(), words[0], BindingFlags.Instance)
			: typeof(mainSceneScript).Assembly.GetTypes().Select(t => Method(t, words[0], BindingFlags.Static)).FirstOrDefault(x => x != null);
		if (m == null) {
			Console.WriteLine("Nothing here answers to " + words[0]);
			return;
		}
		// Each argument is the next word, converted with the invariant culture; a missing word
		// gives "" for a string and the default for a value type, so "m 5" for (int, string)
		// becomes {5, ""}.
		object[] args = m.GetParameters().Select((p, i) => i + 1 < words.Length ? Convert.ChangeType(words[i + 1], p.ParameterType, CultureInfo.InvariantCulture)
			: p.ParameterType == typeof(string) ? "" : Activator.CreateInstance(p.ParameterType)).ToArray();
		Run(() => m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null));
	}

	// Prints each object that appeared or whose state on screen changed since the last print.
	public void Show() {
		foreach (GameObject o in GameObject.openScene.ToList()) {
			string state = (o.activeSelf ? "" : " hidden") + " at " + o.transform.localPosition;
			foreach (Component c in o.components) {
				if (c is Text) {
					state += " text \"" + ((Text)c).text.Replace(Environment.NewLine, " ") + "\" " + ((Text)c).color;
				} else if (c is Image) {
					state += " sprite " + (((Image)c).sprite == null ? "none" : ((Image)c).sprite.name) + " " + ((Image)c).color;
				}
			}
			string old;
			// Objects that share a name share one entry, so each overwrites the other's last
			// state.
			if (!shown.TryGetValue(o.name, out old) || old != state) {
				Console.WriteLine("  " + o.name + ":" + state);
			}
			shown[o.name] = state;
		}
	}

	static MethodInfo Method(System.Type type, string name, BindingFlags kind) {
		// DeclaredOnly means a method inherited from a base class never answers a typed line.
		return type.GetMethods(BindingFlags.Public | BindingFlags.DeclaredOnly | kind).FirstOrDefault(m => m.Name == name);
	}

	void Call(string method) {
		// Works on a copy of the list, so the list can change during the calls without breaking
		// the loop.
		foreach (MonoBehaviour s in scripts.ToList()) {
			MethodInfo m = s.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (m != null) {
				Run(() => m.Invoke(s, BindingFlags.DoNotWrapExceptions, null, null, null));
			}
		}
	}

	// Runs on this scheduler, so the scripts' task continuations come here and run between frames.
	void Run(Action action) {
		// StartNew with this scheduler only queues the action; the loop then runs it together with
		// every continuation queued in the meantime, and GetResult rethrows any exception as its
		// own type.
		Task task = Task.Factory.StartNew(action, CancellationToken.None, TaskCreationOptions.None, this);
		while (tasks.Count > 0) {
			TryExecuteTask(tasks.Dequeue());
		}
		task.GetAwaiter().GetResult();
	}

	protected override void QueueTask(Task task) {
		tasks.Enqueue(task);
	}

	protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued) {
		// Refusing inline execution forces every task through the queue, so no task runs inside
		// another thread's wait.
		return false;
	}

	protected override IEnumerable<Task> GetScheduledTasks() {
		return tasks;
	}

	static void Main(string[] args) {
		PlayerPrefs.UseFile(args.Length > 0 ? args[0] : "prefs.txt");
		Host host = new Host();
		host.Open("splashScene");
		host.Frames(150);
		host.Show();
		string line;
		// A line that throws only prints its exception's type and message; the screen is still
		// shown and reading goes on.
		while (!Application.quit && (line = Console.ReadLine()) != null) {
			try {
				host.Type(line);
				host.Frames(150);
			} catch (Exception e) {
				Console.WriteLine(e.GetType().Name + ": " + e.Message);
			}
			host.Show();
		}
	}
}
