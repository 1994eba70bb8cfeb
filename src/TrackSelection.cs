/*
 * Drives the track picker. The digit buttons set a track only in memory, and "select" saves it to
 * the selectedTrack pref and then loads GamePlay. Start highlights the saved track's button and
 * applies the music and sound prefs, where 0 means unmuted.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class TrackSelection : MonoBehaviour
{
	public Button[] mode_buttons;
	int selected_track;
	public AudioSource sound_source;
	public AudioSource music_source;
	public AudioClip button;
    // Start is called before the first frame update
    void Start()
    {
    	if (PlayerPrefs.GetInt ("cycle") == 1) {
            MoPubAds.showBanner ();
        }
    	// The saved index must fall within mode_buttons; an unset pref reads as 0, so the first
    	// button is highlighted.
    	mode_buttons[PlayerPrefs.GetInt("selectedTrack")].Select ();
    	musicSetting ();
    	soundSetting ();
    }

    public void btnEvents(string name){
    	sound_source.PlayOneShot (button);
    	if (name.Equals ("0")) {
    		selected_track = 0;
    	}else if (name.Equals ("1")) {
			selected_track = 1;
		}else if (name.Equals ("2")) {
			selected_track = 2;
		}
		else if (name.Equals ("return")) {
			SceneManager.LoadScene ("LevelSelection");
		}
		else if (name.Equals ("select")) {
			PlayerPrefs.SetInt ("selectedTrack", selected_track);
			SceneManager.LoadScene ("GamePlay");
		}
    }

    void musicSetting(){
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
