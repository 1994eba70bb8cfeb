// Stand-in for the Unity engine: the host side, not Unity's API. It keeps the scene, runs the
// engine's loop (Awake, Start, Update, Invoke and coroutines on scaled time, scene loads at the end
// of a frame), holds keys, delivers the physics messages and prints what the game shows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		// How each scene named in SceneManager.LoadScene is built.
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		public static string scene = "";
		public static string url;
		public static bool quit;
		public static readonly List<string> log = new List<string> ();
		public static Action<string> output = Console.WriteLine;
		public const float step = 1f / 64;

		public static IDictionary<string, object> prefs { get { return PlayerPrefs.values; } }

		internal static readonly List<GameObject> roots = new List<GameObject> ();
		internal static readonly List<Timer> timers = new List<Timer> ();
		internal static bool loading;
		internal static string pending;
		static readonly List<KeyValuePair<GameObject, Collider>> inside = new List<KeyValuePair<GameObject, Collider>> ();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();

		internal class Timer
		{
			public MonoBehaviour owner;
			public string method;
			public IEnumerator routine;
			public float due, repeat;
		}

		public static void Print (string line)
		{
			log.Add (line);
			output?.Invoke (line);
		}

		public static void Reset ()
		{
			PlayerPrefs.DeleteAll ();
			Time.time = Time.deltaTime = 0;
			Time.timeScale = 1;
			roots.Clear ();
			timers.Clear ();
			inside.Clear ();
			Input.pressed.Clear ();
			Input.released.Clear ();
			log.Clear ();
			url = pending = null;
			scene = "";
			quit = false;
		}

		public static void Load (string name)
		{
			pending = null;
			if (!scenes.TryGetValue (name, out Action build)) {
				Print ("Error: scene '" + name + "' couldn't be loaded");
				return;
			}
			roots.Clear ();
			timers.Clear ();
			inside.Clear ();
			scene = name;
			Print ("Scene: " + name);
			loading = true;
			try {
				build ();
			} finally {
				loading = false;
			}
			foreach (GameObject go in roots.ToArray ())
				AwakeTree (go);
			starts (Behaviours ());
		}

		// Keeps an object (a prefab) out of the scene until Instantiate copies it in.
		public static void Prefab (GameObject go)
		{
			roots.Remove (go);
		}

		public static GameObject Root (string name)
		{
			return roots.Find (go => go.name == name);
		}

		public static void Run (float seconds)
		{
			for (int n = (int)Math.Round (seconds / step); n > 0 && !quit; n--)
				Frame ();
		}

		// Start runs once, before the first Update, for each enabled script on an active object.
		static void starts (List<MonoBehaviour> live)
		{
			foreach (MonoBehaviour b in live)
				if (!b.started && b.enabled && b.gameObject.activeInHierarchy) {
					b.started = true;
					Call (b, "Start");
				}
		}

		public static void Frame ()
		{
			// Scripts that come in or wake up during the frame are not started, so they wait for the next one.
			List<MonoBehaviour> live = Behaviours ();
			starts (live);
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (var pair in inside.ToArray ())
				Send (pair.Key, "OnTriggerStay", pair.Value);
			foreach (MonoBehaviour b in live)
				if (b.started && b.enabled && b.gameObject.activeInHierarchy)
					Call (b, "Update");
			Input.pressed.Clear ();
			Input.released.Clear ();
			foreach (Timer t in timers.ToArray ()) {
				if (t.due > Time.time || !timers.Remove (t))
					continue;
				if (t.routine != null)
					Step (t);
				else {
					if (t.repeat >= 0) {
						t.due += t.repeat;
						timers.Add (t);
					}
					if (Call (t.owner, t.method) == missing)
						Print ("Error: Trying to Invoke method " + t.owner.GetType ().Name + "." + t.method + " couldn't be called");
				}
			}
			if (pending != null)
				Load (pending);
		}

		public static void Press (KeyCode key)
		{
			Input.pressed.Add (key);
		}

		public static void Release (KeyCode key)
		{
			Input.released.Add (key);
		}

		// The physics engine's part: a message such as OnTriggerEnter, to every script on one object.
		public static void Send (GameObject target, string message, object argument)
		{
			foreach (Component c in target.components.ToArray ())
				if (c is MonoBehaviour)
					Call (c, message, argument);
		}

		// A trigger entered: OnTriggerEnter now, then OnTriggerStay each frame until Exit.
		public static void Enter (GameObject target, Collider other)
		{
			inside.Add (new KeyValuePair<GameObject, Collider> (target, other));
			Send (target, "OnTriggerEnter", other);
		}

		public static void Exit (GameObject target, Collider other)
		{
			inside.RemoveAll (pair => pair.Key == target && pair.Value == other);
			Send (target, "OnTriggerExit", other);
		}

		// A message to every enabled script of the scene that has that method.
		public static void Broadcast (string message)
		{
			foreach (MonoBehaviour b in Behaviours ())
				if (b.enabled)
					Call (b, message);
		}

		internal static void Step (Timer t)
		{
			bool more = false;
			try {
				more = t.routine.MoveNext ();
			} catch (Exception e) {
				logException (e, t.owner, "coroutine");
			}
			if (more) {
				var wait = t.routine.Current as WaitForSeconds;
				t.due = Time.time + (wait != null ? wait.seconds : 0);
				timers.Add (t);
			}
		}

		internal static void AwakeTree (GameObject go)
		{
			if (!go.active)
				return;
			foreach (Component c in go.components.ToArray ())
				if (c is MonoBehaviour && !c.awoken) {
					c.awoken = true;
					Call (c, "Awake");
				}
			foreach (Transform child in go.transform.children.ToArray ())
				AwakeTree (child.gameObject);
		}

		// Every active object of the scene, parents before their children.
		public static List<GameObject> All ()
		{
			var all = new List<GameObject> ();
			foreach (GameObject go in roots.ToArray ())
				collect (go, all);
			return all;
		}

		static void collect (GameObject go, List<GameObject> all)
		{
			if (!go.active)
				return;
			all.Add (go);
			foreach (Transform child in go.transform.children)
				collect (child.gameObject, all);
		}

		public static List<MonoBehaviour> Behaviours ()
		{
			var found = new List<MonoBehaviour> ();
			foreach (GameObject go in roots.ToArray ())
				found.AddRange (go.GetComponentsInChildren<MonoBehaviour> ());
			return found;
		}

		static readonly object missing = new object ();

		// Calls a method by name, private ones too, as the engine does; an exception is logged and the frame goes on.
		public static object Call (Object target, string name, params object[] args)
		{
			string key = target.GetType ().FullName + "." + name + "/" + args.Length;
			if (!methods.TryGetValue (key, out MethodInfo m)) {
				for (Type t = target.GetType (); m == null && t != typeof(Component); t = t.BaseType)
					foreach (MethodInfo candidate in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (candidate.Name == name && candidate.GetParameters ().Length == args.Length)
							m = candidate;
				methods [key] = m;
			}
			if (m == null)
				return missing;
			try {
				return m.Invoke (target, args);
			} catch (TargetInvocationException e) {
				logException (e.InnerException, target, name);
				return null;
			}
		}

		static void logException (Exception e, Object target, string name)
		{
			string at = e.StackTrace == null ? "" : e.StackTrace.Split ('\n') [0].Trim ();
			Print ("Exception: " + e.GetType ().Name + ": " + e.Message + " (" + target.GetType ().Name + "." + name + ") " + at);
		}
	}
}
