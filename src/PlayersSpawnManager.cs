/*
 * Builds the race scene. It turns on the selected track and, in mode 1, its obstacles, then spawns
 * the level's opponent group and the chosen player bike at the track's spawn points. It wires the
 * camera, direction and lap references and only then enables RaceManager and UIController. Track
 * comes from "selectedTrack", level from LevelSelection.selected_level and bike from
 * "currentPlayer". The field i is shared: spawnBikers leaves it at the opponent count, which picks
 * the player's spawn child and, 25 seconds later, bounds the position slots activeFinishPoint
 * enables.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayersSpawnManager : MonoBehaviour {
	
	public int level;
	private int track;
	public GameObject[] opponent_prefabs;
	public GameObject[] spawnpoints;
	public GameObject[] player_prefabs;
	public GameObject[] obstacles;
	public GameObject opponents;
	public GameObject bike_camera;
	public GameObject player;
	public int current_player;
	public GameObject waypoints;
	public BikeAnimation bikeAnim;

	LevelManager level_manager;
	TrackManager track_manager;
	UIManager ui_manager;
	private BikeControl bike_controller;
	LapManager lap_manager;
	private AudioSource[] audio_source;
	private AudioSource[] opponent_audio_source;
	public AudioSource[] obstacle_audio_source;
	int i;

	void Start () 
	{	
		track_manager = gameObject.GetComponent <TrackManager> ();
		level_manager = gameObject.GetComponent <LevelManager> ();
		ui_manager = gameObject.GetComponent <UIManager> ();
		lap_manager = gameObject.GetComponentInChildren<LapManager> ();
		level = LevelSelection.selected_level;
		track = PlayerPrefs.GetInt ("selectedTrack");
		// Storing the track on TrackManager lets components such as PositionManager look up the
		// same track's waypoints.
		track_manager.track = PlayerPrefs.GetInt ("selectedTrack");
		track_manager.tracks [track].SetActive (true);
		// Only mode 1 activates obstacles; both branches spawn the same prefab, chosen by the
		// level's opponent index.
		if (PlayerPrefs.GetInt ("currentMode") == 1) {
			obstacles [track].SetActive (true);
			obstacle_audio_source = obstacles [track].GetComponentsInChildren <AudioSource> ();
			// Obstacle audio is muted when "sound" is 1 and otherwise left as it is.
			if (PlayerPrefs.GetInt ("sound") == 1) {
				for (int i = 0; i < obstacle_audio_source.Length; i++) {
					obstacle_audio_source [i].mute = true;
				}
			}
			opponents = Instantiate (opponent_prefabs [level_manager.levels [level].opponent]);
		} else {
			opponents = Instantiate (opponent_prefabs [level_manager.levels [level].opponent]);
		}

		spawnBikers ();

	}

	void spawnBikers()
	{
		
		// This loop uses the field i, not a local, so afterward i equals the number of opponents.
		for (i = 0; i < opponents.transform.childCount; i++) {
			opponents.transform.GetChild (i).gameObject.GetComponent <OpponentController> ().waypoint_container = track_manager.waypoints [track];
			opponents.transform.GetChild (i).gameObject.transform.position = track_manager.spawnpoints [track].transform.GetChild (i).gameObject.transform.position;
			opponents.transform.GetChild (i).gameObject.transform.rotation = track_manager.spawnpoints [track].transform.GetChild (i).gameObject.transform.rotation;
			// Each opponent gets the level's lap count.
			opponents.transform.GetChild (i).gameObject.GetComponent <TriggerDetector> ().total_laps = level_manager.levels [level].laps;
			soundSetting (i);
		}
		waypoints = track_manager.waypoints [track];
		// Example: with 3 opponents, i is 3, so the player spawns at the fourth spawn child; each
		// spawn root needs one more child than the opponent group.
		player = Instantiate (player_prefabs[PlayerPrefs.GetInt("currentPlayer")], track_manager.spawnpoints [track].transform.GetChild (i).position, track_manager.spawnpoints [track].transform.GetChild (i).rotation);
		bike_camera.GetComponent <BikeCamera> ().target = player.transform;
		bike_camera.GetComponent <BikeCamera> ().lap_manager = lap_manager;
		player.GetComponent <DirectionController> ().waypoint_container = waypoints;
		player.GetComponent <DirectionController> ().wrong_direction = gameObject.GetComponent <UIManager> ().wrong_direction;
		bike_controller = player.GetComponent <BikeControl> ();
		playerSoundSetting ();
		// These components are enabled only here, after the player, camera and direction
		// references are set.
		gameObject.GetComponent <RaceManager> ().enabled = true;
		gameObject.GetComponent <UIController> ().enabled = true;
		bikeAnim = player.GetComponentInChildren <BikeAnimation> ();
		Invoke ("activeFinishPoint", 25f);
	}

	void activeFinishPoint ()
	{
		int j = 0;
		// Tracks 0 to 2 each get a fixed finish yaw; any other track keeps its current rotation
		// but still gets the tag.
		if (track == 0) {
			track_manager.finish_points [track].gameObject.GetComponent <Transform> ().eulerAngles = new Vector3 (0f, 0f, 0f);
		} else if (track == 1) {
			track_manager.finish_points [track].gameObject.GetComponent <Transform> ().eulerAngles = new Vector3 (0f, -260f, 0f);
		} else if (track == 2) {
			track_manager.finish_points [track].gameObject.GetComponent <Transform> ().eulerAngles = new Vector3 (0f, -445f, 0f);
		}
		track_manager.finish_points [track].gameObject.tag = "Finish";
		// j runs from 0 to i inclusive, so with 3 opponents, children 0 to 3 are enabled in both
		// result panels: one slot per racer, player included.
		for (; j <= i; j++) {
			ui_manager.complete_positions.transform.GetChild (j).gameObject.SetActive (true);
			ui_manager.fail_positions.transform.GetChild (j).gameObject.SetActive (true);
		}
	}

	void soundSetting (int index)
	{
		opponent_audio_source = opponents.transform.GetChild (index).gameObject.GetComponentsInChildren <AudioSource> ();
		// A "sound" value other than 0 or 1 leaves the mute flags untouched.
		if (PlayerPrefs.GetInt ("sound") == 0) {
			for (int j = 0; j < opponent_audio_source.Length; j++) {
				opponent_audio_source [j].mute = false;
			}
		} else if (PlayerPrefs.GetInt ("sound") == 1) {
			for (int j = 0; j < opponent_audio_source.Length; j++) {
				opponent_audio_source [j].mute = true;
			}
		}
	}

	void playerSoundSetting ()
	{
		audio_source = player.GetComponentsInChildren <AudioSource> ();
		if (PlayerPrefs.GetInt ("sound") == 0) {
			for (int j = 0; j < audio_source.Length; j++) {
				audio_source [j].mute = false;
			}
		} else if (PlayerPrefs.GetInt ("sound") == 1) {
			for (int j = 0; j < audio_source.Length; j++) {
				audio_source [j].mute = true;
			}
		}
	}
}
