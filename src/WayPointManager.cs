/*
 * Holds an Inspector-set array of a track's waypoint objects and has no behaviour of its own.
 */
using UnityEngine;

public class WayPointManager : MonoBehaviour
{
	public GameObject[] way_points;
}
