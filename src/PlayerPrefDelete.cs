/*
 * Erases every saved PlayerPrefs key when its object starts, clearing the stored settings, unlock
 * flags and the saved first-visit time.
 */
using UnityEngine;


public class PlayerPrefDelete :MonoBehaviour 
{

	void Start () 
	{	
		PlayerPrefs.DeleteAll ();
	}

}
