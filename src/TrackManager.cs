/*
 * Holds Inspector-set arrays of waypoints, spawn points, tracks and finish points, plus a track
 * index.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrackManager : MonoBehaviour
{
    public int track;
    public GameObject[] waypoints;
    public GameObject[] spawnpoints;
    public GameObject[] tracks;
    public GameObject[] finish_points;
}
