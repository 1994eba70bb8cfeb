/*
 * Runs the mode selection screen, where mode 2 stays locked until three days after the first
 * visit. Start saves the first-visit time once under "sysString". While "ModeUnlock" is 0, each
 * Update measures the time elapsed since then, shows a countdown and writes 1 once Days reaches 3.
 * btnEvents keeps selected_mode in memory until "select" saves it as "currentMode" and loads the
 * next scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class ModeSelection : MonoBehaviour
{

	public GameObject[] panels;
	public GameObject lock_image;
	public GameObject buy_image;
	public Button[] mode_buttons;
	public int selected_mode;
	public AudioSource sound_source;
	public AudioSource music_source;
	public AudioClip button;
	public Text day_text;
	public Text time_text;

	bool check_time;
	private DateTime currentDate;
	private TimeSpan time_span;
	int min;
	int hours;
	int sec;
	int day;

	void Start ()
	{
		// This runs before the first Update reads the timestamp; because of the HasKey check,
		// later visits keep counting from the first saved time.
		saveEnergyRefillTime ();
		check_time = false;
		if (PlayerPrefs.GetInt ("cycle") == 1) {
			MoPubAds.showAd (MoPubAds._interstitialOnStartId);
			MoPubAds.showBanner ();
		}
		activatingPanels (0);
		musicSetting ();
		soundSetting ();
	}

	void Update ()
	{
		if (PlayerPrefs.GetInt ("ModeUnlock") == 1) {
			buy_image.SetActive (false);
			lock_image.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("ModeUnlock") == 0) {
			time_span = calculateTimeDifference ();
			// Example: 1 day 5 h 20 min 10 s elapsed shows day 2 and "18:39:49"; the fields are
			// not zero-padded.
			day = 3 - (time_span.Days); 
			day_text.text = day.ToString ();
			min = 60 - time_span.Minutes - 1;
			hours = 24 - time_span.Hours - 1;
			sec = 60 - time_span.Seconds - 1;
			time_text.text = hours.ToString () + ":" + min.ToString () + ":" + sec.ToString ();
			if (time_span.Days == 3 && !check_time) {
				// check_time limits the unlock writes to one per scene load.
				check_time = true;
				buy_image.SetActive (false);
				lock_image.SetActive (false);
				PlayerPrefs.SetInt ("ModeUnlock", 1);
			}
		}
	}

	public void btnEvents (string name)
	{
		sound_source.PlayOneShot (button);
		if (name == "0") {
			selected_mode = 0;
		} else if (name == "1") {
			selected_mode = 1;
		} else if (name == "2") {
			// While lock_image is shown, pressing mode 2 opens panel 1 instead of selecting the
			// mode.
			if (lock_image.activeSelf) {
				activatingPanels (1);
			} else {
				selected_mode = 2;
			}
		} else if (name == "ok") {
			activatingPanels (0);
		} else if (name == "return") {
			SceneManager.LoadScene ("VehicleSelection");
		} else if (name == "select") {
			PlayerPrefs.SetInt ("currentMode", selected_mode);
			// Mode 2 leads to track selection, and modes 0 and 1 lead to level selection.
			if (selected_mode == 2) {
				SceneManager.LoadScene ("TrackSelection");
			} else {
				SceneManager.LoadScene ("LevelSelection");
			}
		} else if (name == "cross") {
			activatingPanels (0);
		}
	}

	void activatingPanels (int val)
	{
		for (int i = 0; i < panels.Length; i++) {
			if (i == val) {
				panels [i].SetActive (true);
			} else {
				panels [i].SetActive (false);
			}
		}
		// This highlights the stored mode's button, so "currentMode" (0 when unset) must be a
		// valid index into mode_buttons.
		mode_buttons [PlayerPrefs.GetInt ("currentMode")].Select ();
	}

	void musicSetting ()
	{
		if (PlayerPrefs.GetInt ("music") == 0) {
			music_source.mute = false;
		} else {
			music_source.mute = true;
		}
	}

	void soundSetting ()
	{
		if (PlayerPrefs.GetInt ("sound") == 0) {
			sound_source.mute = false;
		} else {
			sound_source.mute = true;
		}
	}

	TimeSpan calculateTimeDifference ()
	{
		if (!PlayerPrefs.HasKey ("sysString")) {
			return new TimeSpan ();
		}
		currentDate = System.DateTime.Now;
		// The string holds DateTime.ToBinary output, which is parsed to a long and restored with
		// FromBinary; with no key, the result is a zero span.
		long temp = Convert.ToInt64 (PlayerPrefs.GetString ("sysString"));
		DateTime oldDate = DateTime.FromBinary (temp);
		TimeSpan difference = currentDate.Subtract (oldDate);
		return difference;
	}

	public void saveEnergyRefillTime ()
	{
		if (!PlayerPrefs.HasKey ("sysString")) {
			PlayerPrefs.SetString ("sysString", System.DateTime.Now.ToBinary ().ToString ());
			print ("Saving this date to prefs: " + System.DateTime.Now);
		}
	}
}
