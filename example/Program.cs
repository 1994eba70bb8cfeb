/*
 * Registers the scene builders, loads the scene named by the first argument (or "Splash"), then
 * reads standard input one line at a time until input ends or the game quits. Each line goes to
 * run, which echoes it and turns its first word into a Host action: advancing time, pressing keys,
 * entering or leaving triggers, a collision, or turning an object. Any other first word calls a
 * public method of an enabled script through call. Objects are named by paths that find resolves.
 * Bad input is printed as an "Error:" line and reading goes on.
 */
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Starts the game at its first scene (or the one named), then runs the commands given one a line
/// on standard input, as a person playing would.
/// </summary>
public static class Program
{
	public static void Main (string[] args)
	{
		// Host.Load builds only names found in Host.scenes, so registration has to come first.
		Scenes.register ();
		Host.Load (args.Length > 0 ? args [0] : "Splash");
		string line;
		// Application.Quit sets Host.quit, so a script that quits stops the reading even while
		// input remains.
		while (!Host.quit && (line = Console.ReadLine ()) != null)
			run (line);
	}

	public static void run (string line)
	{
		// Runs of spaces give no empty words, and a line starting with "#" is skipped as a
		// comment.
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words [0].StartsWith ("#"))
			return;
		Host.output?.Invoke ("> " + line.Trim ());
		try {
			switch (words [0]) {
			case "wait":
				// Host.Run rounds seconds / step, so "wait 1.5" runs 1.5 × 64 = 96 frames; the
				// invariant culture reads "1.5" the same on every machine.
				Host.Run (float.Parse (words [1], CultureInfo.InvariantCulture));
				break;
			case "press":
				Host.Press (Enum.Parse<KeyCode> (words [1]));
				break;
			case "release":
				Host.Release (Enum.Parse<KeyCode> (words [1]));
				break;
			case "enter":
				Host.Enter (find (words [1]), find (words [2]).GetComponent<Collider> ());
				break;
			case "exit":
				Host.Exit (find (words [1]), find (words [2]).GetComponent<Collider> ());
				break;
			case "hit":
				// The first object's scripts get OnCollisionEnter, and the Collision carries the
				// second object.
				Host.Send (find (words [1]), "OnCollisionEnter", new Collision (find (words [2])));
				break;
			case "turn":
				// Sets only the yaw; the x and z angles become 0.
				find (words [1]).transform.eulerAngles = new Vector3 (0, float.Parse (words [2], CultureInfo.InvariantCulture), 0);
				break;
			case "show":
				show ();
				break;
			default:
				// Only the second word is passed on, so "LevelSelection.play 3" gives the method
				// the argument "3".
				call (words [0], words.Length > 1 ? words [1] : null);
				break;
			}
		} catch (Exception e) when (e is ArgumentException || e is FormatException || e is InvalidCastException || e is IndexOutOfRangeException) {
			Host.output?.Invoke ("Error: " + e.Message);
		}
	}

	// Calls a public method on the first active script of that type, as a button does.
	static void call (string command, string argument)
	{
		// Only the first and last parts are used, so "A.B.C" means script type A and method C.
		string[] parts = command.Split ('.');
		MonoBehaviour script = Host.Behaviours ().Find (b => b.enabled && b.GetType ().Name == parts [0]);
		if (script == null)
			throw new ArgumentException ("no active " + parts [0]);
		MethodInfo method = script.GetType ().GetMethod (parts [parts.Length - 1]) ?? throw new ArgumentException ("no method " + command);
		ParameterInfo[] parameters = method.GetParameters ();
		// Only the first parameter is filled, by converting the argument word; with no word,
		// Convert.ChangeType gets null and throws for a value type.
		if (parameters.Length == 0)
			Host.Call (script, method.Name);
		else
			Host.Call (script, method.Name, Convert.ChangeType (argument, parameters [0].ParameterType, CultureInfo.InvariantCulture));
	}

	/// <summary>
	/// A tag or a root object's name, then child names or indexes: "Enemy/1", "Track0/Waypoints/3".
	/// </summary>
	public static GameObject find (string path)
	{
		string[] parts = path.Split ('/');
		GameObject found = GameObject.FindWithTag (parts [0]) ?? Host.Root (parts [0]);
		for (int i = 1; found != null && i < parts.Length; i++) {
			Transform parent = found.transform, next = null;
			// The loop runs backwards, so when several children share a name, the one with the
			// lowest index wins.
			for (int c = parent.childCount - 1; c >= 0; c--)
				if (parent.GetChild (c).name == parts [i])
					next = parent.GetChild (c);
			// A number counts as an index only when no child has that name, so "Waypoints/3" finds
			// the child named "3" first.
			if (next == null && int.TryParse (parts [i], out int index) && index < parent.childCount)
				next = parent.GetChild (index);
			// A part that is not found makes found null, which ends the loop and leads to the
			// throw below.
			found = next?.gameObject;
		}
		return found ?? throw new ArgumentException ("no object " + path);
	}

	static void show ()
	{
		Console.WriteLine ("Scene: " + Host.scene);
		foreach (var pref in Host.prefs)
			Console.WriteLine ("  " + pref.Key + " = " + pref.Value);
		foreach (GameObject go in Host.All ()) {
			string path = go.name;
			for (Transform t = go.transform.parent; t != null; t = t.parent)
				path = t.name + "/" + path;
			// Only objects under a root named Canvas are listed, each followed by its text when it
			// has a Text.
			if (path.StartsWith ("Canvas/"))
				Console.WriteLine ("  " + path + (go.GetComponent<UnityEngine.UI.Text> () is UnityEngine.UI.Text text ? ": " + text.text : ""));
		}
		foreach (GameObject go in Host.All ())
			if (go.GetComponent<BikeControl> () is BikeControl bike)
				Console.WriteLine ("  " + go.name + " " + go.transform.position + " " + go.transform.eulerAngles.y.ToString ("0.##") + ": activeControl " + bike.activeControl + ", accelFwd " + bike.accelFwd.ToString ("0.##") + ", steerAmount " + bike.steerAmount.ToString ("0.##") + ", brake " + bike.brake + ", shift " + bike.shift + ", crash " + bike.crash);
	}
}
