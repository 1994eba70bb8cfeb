/*
 * Runs the bike garage from PlayerPrefs: playerCash, "unlockBike" plus an index for owned bikes,
 * currentPlayer for the chosen bike, and BikeUnlock to unlock all of them. Start marks bike 0 as
 * owned, hides the lock overlay on each owned bike and shows the saved bike. The selection buttons
 * show one bike with its price and stat bars. "buy" spends cash on the bike that is showing, and
 * "play" saves that bike and loads ModeSelection. The arrays bikes, lock_bikes, bike_prices and
 * bike_selection_btns share one index per bike.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class VehicleSelection : MonoBehaviour
{
	public GameObject unlock_all_bikes_btn;
	public GameObject[] bikes;
	public GameObject[]	bike_properties;
	public GameObject[] lock_bikes;
	public Text[] texts;
	public GameObject[] btns;
	public int[] bike_prices;
	public Button[] bike_selection_btns;
	float fill_amount_value;
	int active_index;
	public int current_player;
	public AudioSource music_source;
	public AudioSource sound_source;
	public AudioClip button;

    // Start is called before the first frame update
    void Start()
    {
    	//Interstitial Ad
        if (PlayerPrefs.GetInt ("cycle") == 1) {
            MoPubAds.showAd (MoPubAds._interstitialOnStartId);
            MoPubAds.showBanner ();
        }
    	current_player = 0;
    	// Bike 0 is always marked as owned, whatever was saved before.
    	PlayerPrefs.SetInt ("unlockBike" + 0, 1);
    	if (PlayerPrefs.GetInt ("BikeUnlock") == 1) {
    		unlock_all_bikes_btn.SetActive (false);
			for (int i = 0; i < bikes.Length; i++) {
				PlayerPrefs.SetInt ("unlockBike" + i, 1);
			}
    	}
    	vehicleSetting ();
    	cashSetting ();
    	musicSetting ();
    	soundSetting ();
    }

    /// <summary>
    /// Values outside 0 to 3 are ignored. This path shows btns[1] and leaves btns[0] as it was.
    /// </summary>
    public void bikeSelectionEvents(int val){
    	sound_source.PlayOneShot (button);
    	if (val == 0) {
    		lockBikeFunction (val);
    	} else if (val == 1) {
			lockBikeFunction (val);
		}else if (val == 2) {
			lockBikeFunction (val);
		}else if (val == 3) {
			lockBikeFunction (val);
		}
    }

    public void unlockBikeEvents(int val){
    	sound_source.PlayOneShot (button);
    	if (val == 0) {
    		unlockBikeFunction (val);
    	} else if (val == 1) {
			unlockBikeFunction (val);
		}else if (val == 2) {
			unlockBikeFunction (val);
		}else if (val == 3) {
			unlockBikeFunction (val);
		}
    }

    public void btnEvent(string name){
    	sound_source.PlayOneShot (button);
    	if (name.Equals ("buy")) {
    		for (int i = 0; i < bikes.Length; i++) {
    			// The last active bike in the array wins; activatingBike normally leaves exactly
    			// one bike active.
    			if (bikes [i].activeSelf) {
    				active_index = i;
    			}
    		}
    		// The cash must be strictly greater than the price: with 500 cash and a price of 500,
    		// nothing is bought.
    		if (PlayerPrefs.GetInt ("playerCash") > bike_prices [active_index]) {
    			PlayerPrefs.SetInt ("playerCash", PlayerPrefs.GetInt ("playerCash") - bike_prices [active_index]);
    			texts [0].text = PlayerPrefs.GetInt ("playerCash").ToString ();
    			PlayerPrefs.SetInt ("unlockBike" + active_index, 1);
    			lock_bikes [active_index].SetActive (false);
    			btns [1].SetActive (false);
    			btns [0].SetActive (true);
    		}
    	} else if (name.Equals ("play")) {
    		for (int i = 0; i < bikes.Length; i++) {
    			if (bikes [i].activeSelf) {
    				current_player = i;
    				PlayerPrefs.SetInt ("currentPlayer", current_player);
    				SceneManager.LoadScene ("ModeSelection");
    			}
    		}
    	} else if (name.Equals ("back")) {
    		SceneManager.LoadScene ("MainMenu");
    	}
    }

    void unlockBikeFunction(int val){
    	btns [0].SetActive (true);
    	btns [1].SetActive (false);
    	texts [1].text = bike_prices [val].ToString ();
    	activatingBike (val);
    	bikeProperties (val);
    	bike_selection_btns [val].Select ();
    }

	void lockBikeFunction(int val){
		btns [1].SetActive (true);
		texts [1].text = bike_prices [val].ToString ();
		activatingBike (val);
    	// The order matters here: activatingBike fills the bars from the saved currentPlayer, and
    	// this call then overwrites them so they show bike val.
    	bikeProperties (val);
    }

    void activatingBike(int val){
    	for (int i = 0; i < bikes.Length; i++) {
    		if (i == val) {
    			bikes [i].SetActive (true);
    			bikeProperties (PlayerPrefs.GetInt ("currentPlayer"));
    			bike_selection_btns [PlayerPrefs.GetInt("currentPlayer")].Select ();
    		} else {
    			bikes [i].SetActive (false);
    		}
    	}
    }

    void vehicleSetting(){
    	for (int i = 0; i < bikes.Length; i++) {
    		// Each owned bike loses its lock overlay. Since bike 0 is always owned, btns[0] always
    		// ends up shown.
    		if (PlayerPrefs.GetInt ("unlockBike" + i) == 1) {
    			lock_bikes [i].SetActive (false);
    			btns [0].SetActive (true);
    		}
    	}
    	activatingBike (PlayerPrefs.GetInt ("currentPlayer"));
    }

    void cashSetting(){
    	texts [0].text = PlayerPrefs.GetInt ("playerCash").ToString ();
    	texts [1].text = bike_prices [PlayerPrefs.GetInt ("currentPlayer")].ToString ();
    }

    void bikeProperties(int val){
    	// Each bike has a base fill (0.2, 0.3, 0.6 or 0.9), and each following bar adds 0.03; for
    	// example, bike 2 with three bars gives 0.6, 0.63 and 0.66. Any other val leaves the bars
    	// unchanged.
    	if (val == 0) {
    		fill_amount_value = 0.2f;
    		for (int i = 0; i < bike_properties.Length; i++) {
    			bike_properties[i].GetComponent<Image>().fillAmount = fill_amount_value;  
    			fill_amount_value = fill_amount_value + 0.03f;
    		}
    	} else if (val == 1) {
    		fill_amount_value = 0.3f;
    		for (int i = 0; i < bike_properties.Length; i++) {
    			bike_properties[i].GetComponent<Image>().fillAmount = fill_amount_value;  
    			fill_amount_value = fill_amount_value + 0.03f;
    		}
    	}else if (val == 2) {
    		fill_amount_value = 0.6f;
    		for (int i = 0; i < bike_properties.Length; i++) {
    			bike_properties[i].GetComponent<Image>().fillAmount = fill_amount_value;  
    			fill_amount_value = fill_amount_value + 0.03f;
    		}
    	}else if (val == 3) {
    		fill_amount_value = 0.9f;
    		for (int i = 0; i < bike_properties.Length; i++) {
    			bike_properties[i].GetComponent<Image>().fillAmount = fill_amount_value;  
    			fill_amount_value = fill_amount_value + 0.03f;
    		}
    	}
    }

    void musicSetting(){
        // A pref of 0 means unmuted, and an unset pref reads as 0.
        if (PlayerPrefs.GetInt("music") == 0) {
            music_source.mute = false;
        } else {
            music_source.mute = true;
        }
    }

	void soundSetting(){
        if (PlayerPrefs.GetInt("sound") == 0) {
            sound_source.mute = false;
        } else {
            sound_source.mute = true;
        }
    }
}
