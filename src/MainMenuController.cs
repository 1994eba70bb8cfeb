/*
 * Runs the main menu. It shows one panel at a time, routes every button press by a string name,
 * and applies the music, sound and control choices stored in PlayerPrefs to sprites and audio
 * sources. When "cycle" is 1, Awake loads the ads and Start shows them. Start then takes the
 * object's own AudioSource, shows panel 0 and applies the three stored settings. Each toggle in
 * btnEvents writes its PlayerPrefs key before calling the matching setting method, so those
 * methods only read the saved value.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class MainMenuController : MonoBehaviour {

	public GameObject remove_ad_btn;
	public GameObject[] panels;
	public Sprite[] music_on_off;
	public Sprite[] sound_on_off;
	public Sprite[] music_on_off_pressed;
	public Sprite[] sound_on_off_pressed;
	public Sprite[] unlock_all;
	public Sprite[] controllers;
	public Sprite[] controllers_pressed;
	public Image music_image;
	public Image sound_image;
	public Image tilt_image;
	public Image button_image;
	public Button music_btn;
	public Button sound_btn;
	public Image unlock_all_btns;
	public AudioSource music_source;
	public AudioSource sound_source;
	public AudioClip button_clip;
	public SpriteState sprite1;
	public SpriteState sprite2;

	void Awake()
	{
		// An unset "cycle" reads as 0, so no ads load until ModeManager has stored 1.
		if (PlayerPrefs.GetInt ("cycle") == 1) {
			MoPubAds.loadAd (MoPubAds._interstitialOnStartId);
			MoPubAds.initBanner(MoPubAds._bannerAdUnitId, MoPubAdPosition.TopLeft);
		}
	}

	void Start () {
		if (PlayerPrefs.GetInt ("cycle") == 1) {
			MoPubAds.showAd (MoPubAds._interstitialOnStartId);
			MoPubAds.showBanner();
		}
		// This replaces any sound_source assigned in the Inspector with this object's AudioSource,
		// which btnEvents plays clicks through and soundSetting mutes.
		sound_source = gameObject.GetComponent<AudioSource>();
		activatingPanels (0);
		musicSetting ();
		soundSetting ();
		controlSetting ();
	}
	
	public void btnEvents(string name)
	{
		// The click plays before the name is checked, so unknown names still sound; nothing is
		// heard while "sound" is 1 because the source is muted.
		sound_source.PlayOneShot (button_clip);
		if (name == "moreApps") {
			AGameUtils.moreAppsLink ();
		} else if (name == "rateUs") {
			AGameUtils.rateUsLink();
			PlayerPrefs.SetInt ("rated", 1);
		} else if (name == "settings") {
			activatingPanels (1);
		} else if (name == "exit") {
			if (PlayerPrefs.GetInt ("cycle") == 1) {
				MoPubAds.showAd (MoPubAds._interstitialOnStartId);
			}
			activatingPanels (2);
		} else if (name == "play") {
			SceneManager.LoadScene ("VehicleSelection");
		} else if (name == "quit") {
			Application.Quit();
		} else if (name == "cross") {
			activatingPanels (0);
		} else if (name == "1") {
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.examplegames.demolition.derby.crash.racing.simulator3d");
		}  else if (name == "2") {
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.examplegames.offroad.monster.truck.racing3d");
		}  else if (name == "3") {
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.examplegames.night.police.car.chase.escape3d");
		}  else if (name == "home") {
			activatingPanels (0);
		} else if (name == "sound") {
			// This flips between 0 and 1; any stored value other than 0 becomes 0.
			if (PlayerPrefs.GetInt ("sound") == 0) {
				PlayerPrefs.SetInt ("sound", 1);
				soundSetting ();
			} else {
				PlayerPrefs.SetInt ("sound", 0);
				soundSetting ();
			}
		} else if (name == "music") {
			if (PlayerPrefs.GetInt ("music") == 0) {
				PlayerPrefs.SetInt ("music", 1);
				musicSetting ();
			} else {
				PlayerPrefs.SetInt ("music", 0);
				musicSetting ();
			}
		} else if (name == "button") {
			PlayerPrefs.SetInt ("controls", 0);
			controlSetting ();
		} else if (name == "tilt") {
			PlayerPrefs.SetInt ("controls", 1);
			controlSetting ();
		}
	}


	/// <summary>
	/// Only panels[val] is enabled and every other panel is disabled; a val outside the array range
	/// disables them all.
	/// </summary>
	void activatingPanels(int val)
	{
		for (int i = 0; i < panels.Length; i++) {
			if (i == val) {
				panels [i].SetActive (true);
			} else {
				panels [i].SetActive (false);
			}
		}
	}

	void musicSetting()
	{
		// The stored value indexes the sprite arrays directly, so "music" must be 0 (unmuted) or 1
		// (muted) and each array needs at least two entries.
		music_image.sprite = music_on_off [PlayerPrefs.GetInt ("music")];
		sprite1.pressedSprite = music_on_off_pressed [PlayerPrefs.GetInt ("music")];
		if (PlayerPrefs.GetInt ("music") == 0) {
			music_source.mute = false;
		} else {
			music_source.mute = true;
		}
		// SpriteState is a struct, so the edited copy in sprite1 must be assigned back to the
		// button before its pressed sprite changes.
		music_btn.spriteState = sprite1;
	}

	void soundSetting()
	{
		sound_image.sprite = sound_on_off [PlayerPrefs.GetInt ("sound")];
		sprite2.pressedSprite = sound_on_off_pressed [PlayerPrefs.GetInt ("sound")];
		if (PlayerPrefs.GetInt ("sound") == 0) {
			sound_source.mute = false;
		} else {
			sound_source.mute = true;
		}
		sound_btn.spriteState = sprite2;
	}

	void controlSetting()
	{
		// With controls 0 the button image shows pressed, and with 1 the tilt image does; any
		// other value leaves both images unchanged.
		if (PlayerPrefs.GetInt ("controls") == 0) {
			button_image.sprite = controllers_pressed [0];
			tilt_image.sprite = controllers [1];
		}
		if (PlayerPrefs.GetInt ("controls") == 1) {
			button_image.sprite = controllers [0];
			tilt_image.sprite = controllers_pressed [1];
		}
	}
}
