/*
 * Spawns the player bike at the current track's spawn point and points the camera and
 * DirectionController at it. It then applies a handling preset chosen by current_player.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour {

	public GameObject player;
	public GameObject bike_camera;
	public int current_player;
	public GameObject waypoints;
	public GameObject player_position;

	private PointsManager points_manager;
	private BikeControl bike_controller;
	public int track;

	void Start ()
	{
		points_manager = gameObject.GetComponent <PointsManager> ();
		track = points_manager.track;
		// player first holds the prefab and is then replaced by the spawned instance, which every
		// later line uses.
		player = Instantiate (player, points_manager.playerSpawnPoints [track].transform.position, points_manager.playerSpawnPoints [track].transform.rotation);
		waypoints = points_manager.waypoints [track];
		bike_camera.GetComponent <BikeCamera> ().target = player.transform;
		player.GetComponent <DirectionController> ().waypoint_container = waypoints;
		bike_controller = player.GetComponent <BikeControl> ();
		// Presets 1 to 4 raise wheelie, steer angle and speed limit in steps of 5, 5 and 50 (1
		// gives 10, 25, 100); any other value keeps the prefab's settings.
		if (current_player == 1) {
			bikeSetting (10f, 25f, 100f);
		}else if (current_player == 2) {
			bikeSetting (15f, 30f, 150f);
		}else if (current_player == 3) {
			bikeSetting (20f, 35f, 200f);
		}else if (current_player == 4) {
			bikeSetting (25f, 40f, 250f);
		}
	}

	void bikeSetting (float max_wheelie, float max_steer_angle, float limit_forward_speed)
	{
		bike_controller.bikeSetting.maxWheelie = max_wheelie;
		bike_controller.bikeSetting.maxSteerAngle = max_steer_angle;
		bike_controller.bikeSetting.LimitForwardSpeed = limit_forward_speed;
	}

}
