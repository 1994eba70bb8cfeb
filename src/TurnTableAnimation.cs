using UnityEngine;

/// <summary>
/// Spins the turntable 36 degrees a second, one turn every ten seconds.
/// </summary>
public class TurnTableAnimation : MonoBehaviour
{
	public GameObject turn_table;
    // Start is called before the first frame update
    void Start()
    {
    	
    }

    // Update is called once per frame
    void Update()
    {
        turn_table.GetComponent<Transform>().Rotate(0, 0, 36 * Time.deltaTime);
    }
}
