using UnityEngine;

/// <summary>
/// Marker only; its transform is where a thrown stick starts.
/// </summary>
public class StickPosition : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
