/*
 * Drives the race lap counter and the end-of-race screens. Start reads the lap count and shows the
 * first lap. Three seconds later, getPlayer finds the tagged player and enemy and begins polling
 * lapInfo twice a second. Once the laps are done, polling stops and the race branches to
 * levelComplete or levelFail, which freeze time, record the finishing place, update saved cash and
 * progress, fill the result panels and mute all racer audio.
 */
using UnityEngine;
using UnityEngine.UI;

public class LapManager : MonoBehaviour {

	LevelManager level_manager;
	PlayersSpawnManager player_spawn_manager;

	GameObject player;
	GameObject enemy;
	DirectionController direction_controller;
	UIManager ui_manager;
	UIController ui_controller;

	int laps;

	int player_position;
	public Sprite green_image;
	public Sprite red_image;

	Text lap_text;
	int lap_counter=0;

	public GameObject position_manager;
	public AudioSource music_source;
	AudioSource[] audio_source,enemy_audio_source;

	public AudioClip level_complete_clip;
	public AudioClip level_fail_clip;

	GameObject changing_sprite;
	PositionManager bike_position;

	// Use this for initialization
	void Start () {
		level_manager = this.gameObject.GetComponentInParent<LevelManager> ();
		player_spawn_manager = this.gameObject.GetComponentInParent<PlayersSpawnManager> ();
		ui_manager = this.gameObject.GetComponentInParent<UIManager> ();
		ui_controller = this.gameObject.GetComponentInParent<UIController> ();


		lap_counter = 0;
		bike_position = position_manager.gameObject.GetComponent<PositionManager>();

		lapSetting ();
		// The Player tag is searched only once, in getPlayer; if no Player object exists at that
		// moment, polling never starts.
		Invoke ("getPlayer", 3);
	}

	/// <summary>
	/// Consumes the finish flag from DirectionController and resets its forward count. The text
	/// shows the lap in progress, so after lap 1 of 3 it reads "2/3", and it stays "3/3" at the finish.
	/// </summary>
	void lapInfo(){

		if (direction_controller.finish_check) {
			direction_controller.lap_counter = 0;
			lap_counter = lap_counter + 1;
			lap_text.text = Mathf.Min (lap_counter + 1, laps).ToString () + "/" + laps.ToString ();
			direction_controller.finish_check = false;
		}
		// This check runs on every poll, not only after a finish. CancelInvoke stops the repeating
		// call so the end screen is built once.
		if (lap_counter == laps) {
			CancelInvoke ();
			// The static count plus one becomes the finishing place: values 0 to 2 give places 1
			// to 3 and the complete path, and anything higher fails.
			if (TriggerDetector.lap_counter_check + 1 <= 3) {
				levelComplete ();

			} else {
				levelFail ();
			}
		}
	}

	void getPlayer(){
		player = GameObject.FindWithTag ("Player");
		enemy = GameObject.FindWithTag ("Enemy");
		if (player != null) {
			direction_controller = player.GetComponent<DirectionController> ();
			InvokeRepeating ("lapInfo", 2, 0.5f);
		}

		// Mode 2 is a single-lap race. Other modes take laps from the spawn manager's level entry,
		// replacing the value lapSetting read.
		if (PlayerPrefs.GetInt ("currentMode") == 2) {
			laps = 1;
		} else {
			laps = level_manager.levels [player_spawn_manager.level].laps;
		}




	}

	void levelComplete(){
		// A timeScale of 0 pauses physics and time-scaled updates behind the result panel.
		Time.timeScale = 0;
		MoPubAds.showAd (MoPubAds._interstitialOnSelectionId);
		player_position = (TriggerDetector.lap_counter_check + 1);

		bike_position.current_position = player_position;

		// The place is a 1-based child index: place 2 picks the second row, whose first child's
		// image and label mark the player.
		changing_sprite = ui_manager.complete_positions.transform.GetChild (bike_position.current_position - 1).gameObject;
		changing_sprite.transform.GetChild (0).gameObject.GetComponent<Image> ().sprite = green_image;
		changing_sprite.transform.GetChild (0).gameObject.transform.GetChild (0).gameObject.GetComponent<Text> ().text="You";

		ui_manager.game_complete_reward.transform.GetChild (bike_position.current_position - 1).gameObject.SetActive (true);

		// Cash by place is 10000, 7000 or 5000; any other place adds nothing.
		if (bike_position.current_position == 1) {
			PlayerPrefs.SetInt ("playerCash", PlayerPrefs.GetInt ("playerCash") + 10000);
		} else if (bike_position.current_position == 2) {
			PlayerPrefs.SetInt ("playerCash", PlayerPrefs.GetInt ("playerCash") + 7000);
		} else if (bike_position.current_position == 3) {
			PlayerPrefs.SetInt ("playerCash", PlayerPrefs.GetInt ("playerCash") + 5000);
		}

		if (PlayerPrefs.GetInt ("mode2Level") == 2 || PlayerPrefs.GetInt ("mode1Level")==2||PlayerPrefs.GetInt ("mode2Level") == 6|| PlayerPrefs.GetInt ("mode1Level")==6) {
			if(PlayerPrefs.GetInt ("rated")==0){
				ui_controller.activatingPanels (3);
			}
		}


		// Stores the place under the mode key plus the level number, such as mode1Level4. The
		// unlock progress advances only when the finished level is the highest unlocked one, so
		// replaying an earlier level does not skip ahead.
		if (PlayerPrefs.GetInt ("currentMode") == 0) {
			PlayerPrefs.SetInt ("mode1Level"+LevelSelection.selected_level,bike_position.current_position);
			if (PlayerPrefs.GetInt ("mode1Level") == LevelSelection.selected_level) {
				PlayerPrefs.SetInt ("mode1Level", PlayerPrefs.GetInt ("mode1Level") + 1);
			}
		} else if(PlayerPrefs.GetInt ("currentMode") == 1){
			PlayerPrefs.SetInt ("mode2Level"+LevelSelection.selected_level,bike_position.current_position);
			if (PlayerPrefs.GetInt ("mode2Level") == LevelSelection.selected_level) {
				PlayerPrefs.SetInt ("mode2Level", PlayerPrefs.GetInt ("mode2Level") + 1);
			}
		}
		music_source.mute = true;
		ui_manager.cash_text.text = PlayerPrefs.GetInt ("playerCash").ToString ();
		this.gameObject.GetComponentInParent<RaceManager> ().start_timer = false;

		// Level 9 in mode 1 shows the game-complete panel instead of the normal one.
		if (PlayerPrefs.GetInt ("currentMode") == 1 && LevelSelection.selected_level==9) {
			ui_manager.GameCompletePanel.SetActive (true);
		} else {
			ui_manager.LevelComplete.SetActive (true);
		}

		// Minutes 3 and seconds 7 read 03:07.
		ui_manager.complete_level_text.text = this.gameObject.GetComponentInParent<TimeManager> ().minutes.
			ToString ("00") + ":" + this.gameObject.GetComponentInParent<TimeManager> ().seconds.ToString ("00");

		this.gameObject.GetComponent<AudioSource> ().PlayOneShot (level_complete_clip);
		soundOff ();

	}

	public void levelFail(){
		Time.timeScale = 0;
		MoPubAds.showAd (MoPubAds._interstitialOnSelectionId);
		player_position = (TriggerDetector.lap_counter_check + 1);
		bike_position.current_position = player_position;
		Debug.Log ("Player Position Level Fail : "+ bike_position.current_position);
		this.gameObject.GetComponentInParent<RaceManager> ().start_timer = false;
		music_source.mute = true;
		ui_manager.fail_level_text.text = this.gameObject.GetComponentInParent<TimeManager> ().minutes.
			ToString ("00") + ":" + this.gameObject.GetComponentInParent<TimeManager> ().seconds.ToString ("00");
		if (PlayerPrefs.GetInt ("currentMode") == 2) {
			ui_manager.LevelFail.SetActive (true);
		}else {
			ui_manager.LevelFail.SetActive (true);
			// Uses the same 1-based row lookup as the complete panel, but only outside mode 2.
			changing_sprite = ui_manager.fail_positions.transform.GetChild (bike_position.current_position - 1).gameObject;
			changing_sprite.transform.GetChild (0).gameObject.GetComponent<Image> ().sprite = red_image;
			changing_sprite.transform.GetChild (0).gameObject.transform.GetChild (0).gameObject.GetComponent<Text> ().text="You";
		}
		this.gameObject.GetComponent<AudioSource> ().PlayOneShot (level_fail_clip);
		ui_manager.fail_cash_text.text = PlayerPrefs.GetInt ("playerCash").ToString();
		soundOff ();
	}

	/// <summary>
	/// Mutes every AudioSource under the player and under each child of the enemy object; soundOn
	/// reverses this. Both need getPlayer to have found both objects.
	/// </summary>
	public void soundOff(){
		audio_source = player.GetComponentsInChildren<AudioSource> ();

		for (int i = 0; i < audio_source.Length; i++) {
			audio_source [i].mute = true;
		}

		for (int j = 0; j < enemy.transform.childCount; j++) {
			enemy_audio_source= enemy.transform.GetChild (j).gameObject.GetComponentsInChildren<AudioSource> ();
			for (int t = 0; t < enemy_audio_source.Length; t++) {
				enemy_audio_source [t].mute = true;
			}
		}
	}


	public void soundOn(){
		audio_source = player.GetComponentsInChildren<AudioSource> ();

		for (int i = 0; i < audio_source.Length; i++) {
			audio_source [i].mute = false;
		}

		for (int j = 0; j < enemy.transform.childCount; j++) {
			enemy_audio_source= enemy.transform.GetChild (j).gameObject.GetComponentsInChildren<AudioSource> ();
			for (int t = 0; t < enemy_audio_source.Length; t++) {
				enemy_audio_source [t].mute = false;
			}
		}
	}

	/// <summary>
	/// Runs in Start, before the player exists, and reads laps for the level chosen on the
	/// selection screen. The text starts at 1/N because lap_counter is 0.
	/// </summary>
	void lapSetting(){
		laps = level_manager.levels[LevelSelection.selected_level].laps;
		lap_text = this.gameObject.GetComponentInParent<UIManager> ().lap_text;
		if (PlayerPrefs.GetInt ("currentMode") == 2) {
			laps = 1;
			lap_text.text = (lap_counter + 1).ToString () + "/" + laps.ToString ();
		} else {
			lap_text.text = (lap_counter + 1).ToString () + "/" + laps.ToString ();
		}
	}
}
