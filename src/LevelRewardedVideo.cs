/*
 * Offers a rewarded video on the level screens. It initializes and requests the video, and tracks
 * availability through the load and fail callbacks. When the video completes, it advances the
 * current mode's unlock progress by one and returns to level selection.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class LevelRewardedVideo : MonoBehaviour {

	public GameObject video_not_available;
	bool is_available = false;



	void Awake(){
		MoPubAds.initializeRewardVideo(MoPubAds._HeyZappVideoRewardId);
	}
	void Start () {
		MoPubAds.requestRewardVideo(MoPubAds._HeyZappVideoRewardId);

	}

	public void onRewardedVideoLoad()
	{
		is_available = true;
	}

	public void onRewardedVideoComplete()
	{
		if (PlayerPrefs.GetInt ("currentMode") == 0) {
			PlayerPrefs.SetInt ("mode1Level", PlayerPrefs.GetInt ("mode1Level") + 1);
		}
		if (PlayerPrefs.GetInt ("currentMode") == 1) {
			PlayerPrefs.SetInt ("mode2Level", PlayerPrefs.GetInt ("mode2Level") + 1);
		}
		SceneManager.LoadScene ("LevelSelection");
	}

	public void onRewardedVideoFail()
	{
		is_available = false;

	}

	public void onRewardedVideoFailToShow(){
		video_not_available.SetActive (true);
	}

	/// <summary>
	/// With no loaded video, this shows the not-available panel, which btnEvent hides.
	/// </summary>
	public void showVideo(){
		if (is_available) {
			MoPubAds.showRewardVideo(MoPubAds._HeyZappVideoRewardId);
		}
		else {
			onRewardedVideoFailToShow ();
		}
	}


	public void btnEvent(){
		video_not_available.SetActive (false);
	}


}
