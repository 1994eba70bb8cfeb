/*
 * Reports a racer's progress by copying its waypoint index and position count from whichever
 * controller the object carries, and plays a one-time crash animation when the player's bike first
 * hits an obstacle.
 */
using UnityEngine;

public class CheckPointController : MonoBehaviour
{
	public int current_check_point;
	public int total_check_point;
	public int opponent_lap_completed_counter;


	bool check;

	/// <summary>
	/// Player objects read both values from DirectionController; opponents read the index from
	/// OpponentController and the count from TriggerDetector. With neither controller, the last
	/// stored total is returned.
	/// </summary>
	public int getCounter ()
	{
		if (this.gameObject.GetComponent<DirectionController> ()) {
			current_check_point = this.gameObject.GetComponent<DirectionController> ().currWaypointIndex;
			total_check_point = this.gameObject.GetComponent<DirectionController> ().position_counter;

		} 
		else if (this.gameObject.GetComponent<OpponentController> ()) {
			current_check_point = this.gameObject.GetComponent<OpponentController>().currWaypointIndex;
			total_check_point = this.gameObject.GetComponent<TriggerDetector>().position_counter;
		}

		return total_check_point;
	}



	void OnCollisionEnter(Collision other){
		// The check flag latches after the first crash, so later obstacle hits do nothing.
		if (!check && other.transform.tag == "obstacles" && this.gameObject.GetComponent<DirectionController> ()) {
			this.GetComponentInChildren<BikeAnimation> ().crashBike ();
			check = true;

		
		}
	}
}
