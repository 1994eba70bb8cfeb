/*
 * Spawns the first opponent group prefab and sets up each child bike for the track that
 * PointsManager, on the same object, holds when Start runs. Each bike gets that track's waypoint
 * container and the position and rotation of the matching child of the track's opponent spawn
 * root.
 */
using UnityEngine;

public class OpponentManager : MonoBehaviour {

	public int level;
	public int track;
	public GameObject opponents;
	public GameObject[] opponent_prefabs;
	public GameObject[] spawnpoints;
	public GameObject bike_camera;

	private LevelManager level_manager;
	private PointsManager points_manager;

	void Start ()
	{
		points_manager = gameObject.GetComponent <PointsManager> ();
		level_manager = gameObject.GetComponent <LevelManager> ();
		track = points_manager.track;
		opponentPlayerSetting ();
	}



	void opponentPlayerSetting ()
	{
		// Child i is paired with spawn child i, so the spawn root needs at least as many children
		// as the prefab.
		opponents = Instantiate (opponent_prefabs [0]);
		for (int i = 0; i < opponents.transform.childCount; i++) {
			opponents.transform.GetChild (i).gameObject.GetComponent <OpponentController> ().waypoint_container = points_manager.waypoints [track];
			opponents.transform.GetChild (i).gameObject.transform.position = points_manager.opponentSpawnPoints [track].transform.GetChild (i).gameObject.transform.position;
			opponents.transform.GetChild (i).gameObject.transform.rotation = points_manager.opponentSpawnPoints [track].transform.GetChild (i).gameObject.transform.rotation;
		}
	}
}
