using UnityEngine;

/// <summary>
/// Holds the music source for the scene; it has no behaviour of its own.
/// </summary>
public class SoundMusicController : MonoBehaviour
{
	public AudioSource music_source;
    // Start is called before the first frame update
    void Start()
    {
    }

}
