/*
 * Ranks the player among the opponents and writes "place/total" into the UI position text every
 * tenth of a second. Start caches the current track's waypoint children. One second later,
 * getObjects finds the objects tagged "Player" and "Enemy", fills bike_positioning with each Enemy
 * child plus the player, and starts the ranking coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PositionManager : MonoBehaviour
{
	public GameObject player;
	public GameObject enemy;
	public GameObject[] bike_positioning;
	public GameObject[] bike_new_positions;
	public GameObject waypoints;
	public GameObject[] waypoint_container;
	public int current_position;
	public GameObject new_position;
	Text position_text;
	TrackManager tracks_manager; 

	int curr, i, j, size, total_waypoint;
	private int total_count;
	bool check_position;

	void Start () 
	{
		total_count = 0;
		i = 0;
		tracks_manager = gameObject.GetComponentInParent <TrackManager> ();
		position_text = gameObject.GetComponentInParent <UIManager> ().position_text;
		waypoints = tracks_manager.waypoints [tracks_manager.track];
		waypoint_container = new GameObject[waypoints.transform.childCount];
		for (int i = 0; i < waypoints.transform.childCount; i++) {
			waypoint_container[i] = waypoints.transform.GetChild (i).gameObject;
		}
		total_waypoint = waypoint_container.Length - 1;
		Invoke ("getObjects", 1);
	}

	IEnumerator setPosition()
	{
		// Bikes are sorted by their CheckPointController counter, highest first. Only the bike
		// with a DirectionController writes the text; for example, counters 15, 12 and 9 with the
		// player at 12 give "2/3".
		bike_new_positions = bike_positioning.OrderByDescending (bike => bike.GetComponent <CheckPointController> ().getCounter ()).ToArray ();
		for (int i = 0; i < bike_new_positions.Length; i++) {
			if (bike_new_positions [i].GetComponent <DirectionController> ()) {
				current_position = i + 1;
				position_text.text = current_position.ToString () + "/" + total_count;
			}
		}
		yield return new WaitForSeconds (0.1f);
		// The coroutine restarts itself by name after each wait, so ranking repeats for as long as
		// this object runs coroutines.
		StartCoroutine ("setPosition");
	}

	void getObjects () 
	{
		player = GameObject.FindWithTag("Player");
		enemy = GameObject.FindWithTag("Enemy");
		// If either tag is missing at that moment, ranking never starts.
		if (player != null && enemy != null) {
			size = (enemy.transform.childCount) + 1;
			bike_positioning = new GameObject[size];
			bike_new_positions = new GameObject[size];
			for (i = 0; i < enemy.transform.childCount; i++) {
				total_count = total_count + 1;
				bike_positioning [i] = enemy.transform.GetChild (i).gameObject;

			}
			// The loop leaves i at the child count, so the player fills the last slot of an array
			// sized children + 1.
			bike_positioning [i] = player;
			total_count = total_count + 1;

			StartCoroutine ("setPosition");
		}
	}
}
