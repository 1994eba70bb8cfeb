/*
 * Waits two seconds of scaled time, then loads the MainMenu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class SplashScreen : MonoBehaviour
{
	void Start () {
		Invoke ("switchScreen", 2);
	}

    void switchScreen(){

    	SceneManager.LoadScene ("MainMenu");
    }
}
