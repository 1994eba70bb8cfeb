/*
 * Holds, per track index, the waypoint root and the player and opponent spawn roots, which
 * PlayerManager and OpponentManager read together with track.
 */
using UnityEngine;

public class PointsManager : MonoBehaviour {

	public int track;
	public GameObject[] waypoints;
	public GameObject[] playerSpawnPoints;
	public GameObject[] opponentSpawnPoints;

}
