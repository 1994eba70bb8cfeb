/*
 * Holds per-level opponent and lap counts, set in the inspector.
 */
using UnityEngine;
[System.Serializable]
public class Levels{
	
	public int opponent;
	public int laps;
}
public class LevelManager : MonoBehaviour {

	public Levels[] levels;
}
