using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean engine with the example's scenes, and plays through its commands.
/// </summary>
public abstract class Play
{
	protected Play ()
	{
		Host.Reset ();
		Host.output = null;
		MoPubAds.videoAvailable = true;
		LevelSelection.selected_level = 0;
		Scenes.register ();
	}

	protected static void run (params string[] lines)
	{
		foreach (string line in lines)
			Program.run (line);
	}

	protected static GameObject find (string path)
	{
		return Program.find (path);
	}

	protected static T script<T> ()
	{
		return Host.Behaviours ().OfType<T> ().First ();
	}

	protected static bool shown (string path)
	{
		return find (path).activeInHierarchy;
	}

	protected static string text (string path)
	{
		return find (path).GetComponent<Text> ().text;
	}

	protected static int pref (string key)
	{
		return PlayerPrefs.GetInt (key);
	}

	/// <summary>
	/// Loads the race as the pickers leave it, and sends each rival through checkpoint 0.
	/// </summary>
	protected static void race (int mode = 0, int level = 0, int track = 0)
	{
		PlayerPrefs.SetInt ("currentMode", mode);
		PlayerPrefs.SetInt ("selectedTrack", track);
		LevelSelection.selected_level = level;
		Host.Load ("GamePlay");
		Host.Frame ();
		for (int i = 0; i < find ("Enemy").transform.childCount; i++)
			run ("enter Enemy/" + i + " Track" + track + "/Waypoints/0", "exit Enemy/" + i + " Track" + track + "/Waypoints/0");
	}

	/// <summary>
	/// Once the finish is armed, the player rides the given laps: every checkpoint, then the finish.
	/// </summary>
	protected static void ride (int laps)
	{
		run ("wait 25");
		for (int lap = 0; lap < laps; lap++) {
			for (int i = 0; i < Scenes.checkpoints; i++)
				run ("enter Player Track0/Waypoints/" + i);
			run ("enter Player Track0/Finish", "wait 1");
		}
	}

	protected static void noException ()
	{
		Assert.DoesNotContain (Host.log, line => line.StartsWith ("Exception"));
	}
}
