/*
 * Shows elapsed race time as mm:ss once RaceManager raises start_timer; for example, 125.7 seconds
 * shows as 02:05.
 */
using UnityEngine;

public class TimeManager : MonoBehaviour
{
	private float game_timer;
	public float minutes;
	public float seconds;

	void Update () {
		if (gameObject.GetComponent<RaceManager> ().start_timer) {
			minutes = Mathf.Floor(((int)game_timer / 60));
			seconds = (int)game_timer % 60;
			game_timer += Time.deltaTime;
			gameObject.GetComponent<UIManager> ().time_text.text =  minutes.ToString("00") + ":" + seconds.ToString("00");
		}
	}
}
