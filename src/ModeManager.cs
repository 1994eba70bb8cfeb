/*
 * Records that the ad cycle has started, hides the banner and loads the selection interstitial. If
 * a nonzero mode was stored, it decides seven seconds after Start whether to show mode_controls,
 * and check makes that happen only once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ModeManager : MonoBehaviour {


	public int mode;
	public GameObject mode_controls;
	bool check;


	void Awake()
	{
		MoPubAds.hideBanner ();
		MoPubAds.loadAd (MoPubAds._interstitialOnSelectionId);
		PlayerPrefs.SetInt ("cycle", 1);
	}

	void Start () {
		check = false;
		if (PlayerPrefs.GetInt ("currentMode") > 0) {
			Invoke ("enableStick", 7f);
		}
	}


	void enableStick()
	{
		if (!check) {
			mode = PlayerPrefs.GetInt ("currentMode");
			if (mode != 0) {
				mode_controls.SetActive (true);
			} else {
				gameObject.GetComponent <UIController> ().activatingStick(0);
				mode_controls.SetActive (false);			
			}
			check = true;
		}
	}
}
