using UnityEngine;

/// <summary>
/// Draws a red sphere of radius size in the editor so spawn spots can be seen.
/// </summary>
public class SpawningGizmos : MonoBehaviour
{
	public float size;
    // Start is called before the first frame update
    void Start()
    {

    }

    void OnDrawGizmos(){
           Gizmos.color = Color.red;
           Gizmos.DrawSphere (transform.position, size);
    }

}
