/*
 * Runs the race start countdown on an object that also holds PlayersSpawnManager. Start takes the
 * player and the opponents container from that component, switches off every bike's activeControl
 * and starts a coroutine that lights the ready_start children one at a time, one second apart.
 * After the fourth light it switches all bikes back on and raises start_timer, which TimeManager
 * polls to start the clock. WaitForSeconds uses scaled time, so a zero Time.timeScale stalls the
 * countdown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RaceManager : MonoBehaviour
{
	public bool raceStart;
	public int timer;
	public bool start_timer;
	public GameObject opponents;
	public GameObject player;
	public GameObject ready_start;

    // Start is called before the first frame update
    void Start()
    {
    	start_timer = false;
    	opponents = gameObject.GetComponent<PlayersSpawnManager> ().opponents;
    	player = gameObject.GetComponent<PlayersSpawnManager> ().player;
    	for (int i = 0; i < opponents.transform.childCount; i++) {
        	opponents.transform.GetChild (i).gameObject.GetComponent<BikeControl> ().activeControl = false;
	    }
	    player.GetComponent<BikeControl> ().activeControl = false;
    	timer = 0;
    	StartCoroutine ("startingRace");
    }

   IEnumerator startingRace(){
   	activateCounting (0);
   	yield return new WaitForSeconds (1.0f);
   	activateCounting (1);
   	yield return new WaitForSeconds (1.0f);
   	activateCounting (2);
   	yield return new WaitForSeconds (1.0f);
   	activateCounting (3);
   	for (int i = 0; i < opponents.transform.childCount; i++) {
   		opponents.transform.GetChild (i).gameObject.GetComponent<BikeControl> ().activeControl = true;
   	}
   	player.GetComponent<BikeControl> ().activeControl = true;
   	start_timer = true;
   	yield return new WaitForSeconds (0.5f);
   	// Index 4 hides every countdown child unless ready_start has a fifth one, because
   	// activateCounting turns on only the child at the given index.
   	activateCounting (4);
   }

   /// <summary>
   /// Turns on the child at index val and turns off all the others; a val with no matching child
   /// hides them all.
   /// </summary>
   void activateCounting(int val){
   	for (int i = 0; i < ready_start.transform.childCount; i++) {
   		if (i == val) {
   			ready_start.transform.GetChild (i).gameObject.SetActive (true);
   		} else {
   			ready_start.transform.GetChild (i).gameObject.SetActive (false);
   		}
   	}
   }
}
