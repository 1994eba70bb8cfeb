/*
 * Holds race UI references for other scripts on this object, for example TimeManager writing
 * time_text and UIController toggling buttons_control and tilt_control.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
	public Text position_text;
	public Text lap_text;
	public Text time_text;
	public Text cash_text;
	public Text fail_cash_text;
	public Text complete_level_text;
	public Text fail_level_text;
	public GameObject wrong_direction;
	public GameObject LevelComplete;
	public GameObject LevelFail;
	public GameObject complete_positions;
	public GameObject fail_positions;
	public GameObject game_complete_reward;
	public GameObject buttons_control;
	public GameObject tilt_control;
	public GameObject GameCompletePanel;
}
