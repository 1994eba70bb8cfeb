/*
 * Runs the in-race HUD: panel switching, audio and control prefs, stick throwing, and rewarded
 * video. Start resets the throw count, shows panel 0 and applies the prefs. LeftShift or
 * stickEvent throws a physics stick from the player's StickPosition child, and after ten throws it
 * freezes time and shows panel 5. A completed rewarded video returns all throws, and a missing
 * video shows panel 6. btnEvents maps button names to scene loads, pauses and pref toggles, and it
 * restores Time.timeScale to 1 before leaving a paused state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIController : MonoBehaviour
{
	public GameObject[] panels;
	public GameObject[] controls;

	public Sprite[] music_on_off;
	public Sprite[] music_on_off_pressed;
	public Sprite[] sound_on_off;
	public Sprite[] sound_on_off_pressed;
	public Sprite[] controllers;
	public Sprite[] controllers_pressed;


	public Image music_image;
	public Image sound_image;
	public Image button_image;
	public Image tilt_image;

	public Button music_btn;
	public Button sound_btn;

	public GameObject stick;

	public GameObject stick_image;

	public AudioSource music_source;
	public AudioSource sound_source;
	public AudioClip btnSound;

	public SpriteState sprite1;
	public SpriteState sprite2;

	public float timer;

	public GameObject video_not_available;
	bool is_available;
	int attack_counter;

	PlayersSpawnManager players_spawn_manager;

    /// <summary>
    /// The reward video is set up in Awake so that the request in Start happens after setup.
    /// </summary>
    void Awake() {
      MoPubAds.initializeRewardVideo(MoPubAds._HeyZappVideoRewardId);
    }

    void Start()
    {
    	attack_counter = 0;
    	activatingStick (attack_counter);
    	// This must run before soundSetting below, because soundSetting reads
    	// players_spawn_manager when currentMode is 1.
    	players_spawn_manager = gameObject.GetComponent<PlayersSpawnManager> ();
    	activatingPanels (0);
    	musicSetting ();
    	soundSetting ();
    	controlSetting ();
    	// Time.timeScale is global and carries over between scenes, so a scene loaded while paused
    	// would otherwise start frozen.
    	Time.timeScale = 1;
      MoPubAds.requestRewardVideo (MoPubAds._HeyZappVideoRewardId);
    }

   void Update(){
   	 timer += Time.deltaTime;
   	 if (Input.GetKeyDown (KeyCode.LeftShift)) {
   		stickEvent (true);
   	 }
   	 if (Input.GetKeyUp (KeyCode.LeftShift)) {
			stickEvent (false);
   	 }
   }

   public void activatingStick(int val){
   	for (int i = 0; i < stick_image.transform.childCount; i++) {
   		if (i == val) {
   			stick_image.transform.GetChild (i).gameObject.SetActive (true);
   		} else {
   			stick_image.transform.GetChild (i).gameObject.SetActive (false);
   		}
   	}
   }

   public void stickEvent(bool attack){
   	// Throws unlock only after timer reaches 8 seconds of scaled time since load. Both press and
   	// release first call tryAttack(true).
   	if ((int)timer > 7) {
		gameObject.GetComponent<PlayersSpawnManager> ().bikeAnim.tryAttack (true);
		sound_source.PlayOneShot (btnSound);
		// Only a release throws. For example, with attack_counter at 9, the release raises it to
		// 10, shows stick image 10 and launches the stick.
		if (!attack && attack_counter < 10) {
			gameObject.GetComponent<PlayersSpawnManager> ().bikeAnim.tryAttack (attack);
			attack_counter = attack_counter + 1;
    		activatingStick (attack_counter);
			stick.SetActive (true);
    		stick.GetComponent<Rigidbody> ().isKinematic = false;
			stick.transform.position = gameObject.GetComponent<PlayersSpawnManager> ().player.GetComponentInChildren<StickPosition> ().gameObject.transform.position;
			// Pushes the stick along the player's forward direction. resetStick runs 1 second of
			// scaled time later and hides the stick again.
			stick.GetComponent<Rigidbody> ().AddForce (gameObject.GetComponent<PlayersSpawnManager> ().player.transform.forward * 30000);
			Invoke ("resetStick", 1);
		}
		// At ten throws, time freezes and panel 5 opens; onRewardedVideoComplete is the only code
		// here that sets the counter back to 0.
		if (attack_counter >= 10) {
    		activatingStick (attack_counter);
    		gameObject.GetComponent<PlayersSpawnManager> ().bikeAnim.tryAttack (false);
			Time.timeScale = 0;
			activatingPanels (5);
		}
	  }
   }

   void resetStick(){
		stick.GetComponent<Rigidbody> ().isKinematic = true;
		stick.SetActive (false);
	}

   //Button Events
   public void btnEvents(string name){
   		sound_source.PlayOneShot (btnSound);
   		if (name.Equals ("cross")) {
   			Time.timeScale = 1;
   			activatingPanels (0);
   		} else if (name.Equals ("home")) {
   			Time.timeScale = 1;
   			SceneManager.LoadScene ("MainMenu");
   		} else if (name.Equals ("retry")) {
			Time.timeScale = 1;
			// Static fields keep their values across scene loads, so the shared finish count must
			// be cleared before the race reloads.
			TriggerDetector.lap_counter_check = 0;
			SceneManager.LoadScene ("GamePlay");
		} else if (name.Equals ("continue")) {
			Time.timeScale = 1;
			SceneManager.LoadScene ("LevelSelection");
		} else if (name.Equals ("music")) {
			// Flips the pref between 0 (on) and 1 (muted), then redraws the button and applies the
			// mute.
			if (PlayerPrefs.GetInt ("music") == 0) {
				PlayerPrefs.SetInt ("music", 1);
				musicSetting ();
			}else{
				PlayerPrefs.SetInt ("music", 0);
				musicSetting ();
			}
		} else if (name.Equals ("sound")) {
			if (PlayerPrefs.GetInt ("sound") == 0) {
				PlayerPrefs.SetInt ("sound", 1);
				soundSetting ();
			}else{
				PlayerPrefs.SetInt ("sound", 0);
				soundSetting ();
			}
		} else if (name.Equals ("button")) {
			PlayerPrefs.SetInt ("controls", 0);
			controlSetting ();
		} else if (name.Equals ("tilt")) {
			PlayerPrefs.SetInt ("controls", 1);
			controlSetting ();
		} else if (name.Equals ("dismiss")) {
			Time.timeScale = 1;
			activatingPanels (1);
		}else if(name.Equals ("pause")){
            MoPubAds.showAd(MoPubAds._interstitialOnSelectionId);
			Time.timeScale = 0;
			activatingPanels (4);
			// Pausing shows an interstitial ad, freezes time, opens panel 4 and silences
			// LapManager.
			gameObject.GetComponentInChildren<LapManager> ().soundOff ();
		}else if(name.Equals ("resume")){
			Time.timeScale = 1;
			activatingPanels (0);
			// Resuming turns LapManager sound back on only when the sound pref is 0.
			if (PlayerPrefs.GetInt ("sound") == 0) {
				gameObject.GetComponentInChildren<LapManager> ().soundOn ();
			}
		}else if (name.Equals ("rateUs")) {
			AGameUtils.rateUsLink ();
			PlayerPrefs.SetInt ("rated", 1);
		} else if (name.Equals ("dismissRate")) {
			Time.timeScale = 1;
			activatingPanels (1);
		} else if (name.Equals ("likeRate")) {
			Time.timeScale = 1;
			AGameUtils.rateUsLink ();
			PlayerPrefs.SetInt ("rated", 1);
			activatingPanels (1);
		}else if (name.Equals ("notavailable")) {
			Time.timeScale = 1;
			activatingPanels (0);
		}else if (name.Equals ("watchVideo")) {
			showVideo ();
		}
		//Promote Index::
		else if (name.Equals ("1")) {
			// The numbered promotion buttons open fixed external store pages.
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.promo.game1");
		}else if (name.Equals ("2")) {
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.promo.game2");
		}else if (name.Equals ("3")) {
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.promo.game3");
		}
   }

   /// <summary>
   /// Shows only panels[val]; a val outside the array hides every panel.
   /// </summary>
   public void activatingPanels(int val){
		for (int i = 0; i < panels.Length; i++) {
			if (i == val) {
				panels [i].SetActive (true);
			} else {
				panels [i].SetActive (false);
			}
		}
   }

   void musicSetting(){
   	    // The pref value is used directly as an index, so each sprite array needs entries 0 and 1.
   	    // An unset pref reads as 0, which shows the "on" sprite.
   	    music_image.sprite = music_on_off[PlayerPrefs.GetInt("music")];
   	    sprite1.pressedSprite = music_on_off_pressed [PlayerPrefs.GetInt ("music")];
   	    music_btn.spriteState = sprite1;
        if (PlayerPrefs.GetInt("music") == 0) {
            music_source.mute = false;
        } else {
            music_source.mute = true;
        }
    }

	void soundSetting(){
		sound_image.sprite = sound_on_off[PlayerPrefs.GetInt("sound")];
		sprite2.pressedSprite = sound_on_off_pressed [PlayerPrefs.GetInt ("sound")];
		sound_btn.spriteState = sprite2;
        if (PlayerPrefs.GetInt("sound") == 0) {
            sound_source.mute = false;
            // Obstacle audio follows the sound pref only when currentMode is 1.
            if (PlayerPrefs.GetInt("currentMode") == 1) {
                for (int i = 0; i < players_spawn_manager.obstacle_audio_source.Length; i++) {
                    players_spawn_manager.obstacle_audio_source[i].mute = false;
                }
            }
        } else {
            if (PlayerPrefs.GetInt("currentMode") == 1) {
                for (int i = 0; i < players_spawn_manager.obstacle_audio_source.Length; i++) {
                    players_spawn_manager.obstacle_audio_source[i].mute = true;
                }
            }
            sound_source.mute = true;
        }
    }

	void controlSetting(){
    	// A controls value of 0 selects buttons and 1 selects tilt; any other value leaves the
    	// images and controls as they are.
    	if (PlayerPrefs.GetInt ("controls") == 0) {
   			button_image.sprite = controllers_pressed [0];
   			tilt_image.sprite = controllers [1];
    		gameObject.GetComponent<UIManager> ().buttons_control.SetActive (true);
    		gameObject.GetComponent<UIManager> ().tilt_control.SetActive (false);
    	}
    	if (PlayerPrefs.GetInt ("controls") == 1) {
   			button_image.sprite = controllers [0];
   			tilt_image.sprite = controllers_pressed [1];
    		gameObject.GetComponent<UIManager> ().buttons_control.SetActive (false);
    		gameObject.GetComponent<UIManager> ().tilt_control.SetActive (true);
    	}

    }

    public void onRewardedVideoLoad(){
    	is_available = true;
    }

    /// <summary>
    /// Watching a full video gives back all ten throws and asks for the next video.
    /// </summary>
    public void onRewardedVideoComplete(){
    	attack_counter = 0;
    	activatingStick (0);
    	MoPubAds.requestRewardVideo (MoPubAds._HeyZappVideoRewardId);
    }

    public void onRewardedVideoFail(){
    	is_available = false;
    }

    public void onRewardedVideoFailToShow(){
    	activatingPanels (6);
    }

    public void showVideo(){
    	// The flag is cleared before the video is shown, so another tap falls back to panel 6
    	// until onRewardedVideoLoad sets it again.
    	if (is_available) {
    		is_available = false;
    		MoPubAds.showRewardVideo (MoPubAds._HeyZappVideoRewardId);
    	} else {
    		onRewardedVideoFailToShow ();
    	}
    }
}
