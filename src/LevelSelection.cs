/*
 * Builds the level-select screen for the current mode from saved progress. Start applies mute
 * settings, shows panel 0, sets each level button's overlays and scrolls the list to the saved
 * level. Button handlers store the choice in the static selected_level, which the race's lap logic
 * also reads, and load the next scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelection : MonoBehaviour {

	public GameObject[] levels,panels,rewards;
	public GameObject content;
	public static int selected_level;
	int level;

	public AudioSource sound_source;
	public AudioSource music_source;

	public AudioClip button;
	// Use this for initialization
	void Start () {
		if (PlayerPrefs.GetInt ("cycle") == 1) {
			MoPubAds.showAd (MoPubAds._interstitialOnStartId);
			MoPubAds.showBanner ();
		}
		musicSetting ();
		soundSetting ();
		activatingPanel (0);
		levelSettings ();
		if (PlayerPrefs.GetInt ("currentMode") == 0) {
			level = PlayerPrefs.GetInt ("mode1Level");
		}
		if (PlayerPrefs.GetInt ("currentMode") == 1) {
			level = PlayerPrefs.GetInt ("mode2Level");
		}
		currentLevelScreen (level);
	}

	/// <summary>
	/// Three fixed scroll offsets cover levels 1–3, 4–7 and 8–9; a level of 0 or above 9 leaves the
	/// content where it is.
	/// </summary>
	void currentLevelScreen(int level){
		if (level > 0 && level <= 3) {
			content.GetComponent<RectTransform> ().offsetMax = new Vector2 (1476f, 156.1f);
			content.GetComponent<RectTransform> ().offsetMin = new Vector2 (-16f, -156.1f);
		} else if (level > 3 && level <= 7) {
			content.GetComponent<RectTransform> ().offsetMax = new Vector2 (494f, 156.1f);
			content.GetComponent<RectTransform> ().offsetMin = new Vector2 (-998f, -156.1f);
		} else if (level > 7 && level <= 9) {
			content.GetComponent<RectTransform> ().offsetMax = new Vector2 (0f, 156.1f);
			content.GetComponent<RectTransform> ().offsetMin = new Vector2 (-1494f, -156.1f);
		}
	}

	void levelSettings(){
		if (PlayerPrefs.GetInt ("currentMode") == 0) {
			levelLockingUnlocking ("mode1Level");
		}
		if (PlayerPrefs.GetInt ("currentMode") == 1) {
			levelLockingUnlocking ("mode2Level");
		}
	}



	/// <summary>
	/// The saved value is the highest unlocked index. Levels up to it hide both overlay children
	/// and show the reward child at stored place minus one. Later levels show child 0, and the
	/// level right after the highest shows child 1 instead. For example, progress 2 clears levels
	/// 0–2 and marks level 3. Above 9, nothing changes.
	/// </summary>
	void levelLockingUnlocking(string name){
		if (PlayerPrefs.GetInt (name) <= 9) {
			for (int i = 0; i <= PlayerPrefs.GetInt (name); i++) {
				levels [i].transform.GetChild (0).gameObject.SetActive (false);
				levels [i].transform.GetChild (1).gameObject.SetActive (false);

				if (PlayerPrefs.GetInt (name + i) > 0) {
					rewards [i].transform.GetChild (PlayerPrefs.GetInt (name + i) - 1).gameObject.SetActive (true);
				}
			}
			for (int j = PlayerPrefs.GetInt (name) + 1; j < levels.Length; j++) {
				levels [j].transform.GetChild (0).gameObject.SetActive (true);
				levels [j].transform.GetChild (1).gameObject.SetActive (false);
			}
			// Skipped at progress 9, so index 10 is never touched.
			if (PlayerPrefs.GetInt (name) + 1 <= 9) {
				levels [PlayerPrefs.GetInt (name) + 1].transform.GetChild (0).gameObject.SetActive (false);
				levels [PlayerPrefs.GetInt (name) + 1].transform.GetChild (1).gameObject.SetActive (true);
				levels [PlayerPrefs.GetInt (name)].GetComponent<Button> ().Select ();
			}
		}
	}
	/// <summary>
	/// The static value outlives this scene and is saved as currentLevel when "select" is pressed.
	/// </summary>
	public void selectedLevel (int val) {
		sound_source.PlayOneShot (button);
		selected_level = val;
		levels [selected_level].GetComponent<Button> ().Select ();

	}

	public void levelLocked(){
		sound_source.PlayOneShot (button);
		activatingPanel (1);
	}

	public void btnEvent(string name){
		sound_source.PlayOneShot (button);
		if (name == "ok") {
			activatingPanel (0);
		} else if (name == "select") {
			PlayerPrefs.SetInt ("currentLevel", selected_level);
			SceneManager.LoadScene ("TrackSelection");
		} else if(name == "exit"){
			SceneManager.LoadScene ("ModeSelection");
		}
	}
	void activatingPanel(int val){
		for (int i = 0; i < panels.Length; i++) {
			if(i==val){
				panels [i].SetActive (true);
			}else{
				panels [i].SetActive (false);
			}
		}
	}

	/// <summary>
	/// A saved value of 0 means unmuted; any other value mutes.
	/// </summary>
	void musicSetting(){
		if (PlayerPrefs.GetInt ("music") == 0) {
			music_source.mute = false;
		} else {
			music_source.mute = true;
		}
	}
	void soundSetting(){
		if (PlayerPrefs.GetInt ("sound") == 0) {
			sound_source.mute = false;
		} else {
			sound_source.mute = true;
		}
	}
}
