// Stand-in for the Unity engine: time, input, saved preferences, the application, logging,
// and the plain components (sound, art, bodies) that hold values and do no work of their own.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		public static float time;
		public static float timeScale = 1;
	}

	public enum KeyCode
	{
		/// <summary>
		/// Only these two keys exist here, unlike Unity's full key list, so "press" with any other
		/// key name fails to parse.
		/// </summary>
		None,
		LeftShift
	}

	public static class Input
	{
		// Keys that went down or up since the last frame's Update.
		internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode> (), released = new HashSet<KeyCode> ();

		public static bool GetKeyDown (KeyCode key)
		{
			return pressed.Contains (key);
		}

		public static bool GetKeyUp (KeyCode key)
		{
			return released.Contains (key);
		}
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		internal static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object> ();

		public static int GetInt (string key)
		{
			return values.TryGetValue (key, out object v) && v is int ? (int)v : 0;
		}

		public static void SetInt (string key, int value)
		{
			values [key] = value;
		}

		public static string GetString (string key)
		{
			return values.TryGetValue (key, out object v) && v is string ? (string)v : "";
		}

		public static void SetString (string key, string value)
		{
			values [key] = value;
		}

		public static bool HasKey (string key)
		{
			return values.ContainsKey (key);
		}

		public static void DeleteAll ()
		{
			values.Clear ();
		}
	}

	public static class Application
	{
		// Placeholders; a host may set them.
		public static string identifier = "com.example.bikerace";
		public static string companyName = "ExampleGames";

		public static void OpenURL (string url)
		{
			// Records and prints the URL instead of opening it as Unity does.
			Host.url = url;
			Host.Print ("URL: " + url);
		}

		public static void Quit ()
		{
			Host.quit = true;
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Host.Print ("Log: " + message);
		}
	}

	// Draws nothing.
	public static class Gizmos
	{
		public static Color color;

		public static void DrawSphere (Vector3 center, float radius)
		{
		}
	}

	public class AudioClip : Object
	{
	}

	public class Sprite : Object
	{
	}

	public class Material : Object
	{
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2> ();

		public void SetTextureOffset (string name, Vector2 value)
		{
			offsets [name] = value;
		}

		public Vector2 GetTextureOffset (string name)
		{
			return offsets.TryGetValue (name, out Vector2 v) ? v : new Vector2 ();
		}
	}

	public class AudioSource : Behaviour
	{
		public bool mute;

		/// <summary>
		/// Plays nothing, unlike Unity, which plays the clip once.
		/// </summary>
		public void PlayOneShot (AudioClip clip)
		{
		}
	}

	public class Renderer : Component
	{
		public Material material = new Material ();
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;

		/// <summary>
		/// Does nothing, unlike Unity, which applies the force to the body.
		/// </summary>
		public void AddForce (Vector3 force)
		{
		}
	}

	public class Collider : Component
	{
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value)
		{
			bools [name] = value;
		}

		public bool GetBool (string name)
		{
			return bools.TryGetValue (name, out bool v) && v;
		}
	}

	public class Collision
	{
		public readonly GameObject gameObject;

		public Collision (GameObject other)
		{
			gameObject = other;
		}

		public Transform transform { get { return gameObject.transform; } }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class SerializeField : System.Attribute
	{
	}

	public class RangeAttribute : System.Attribute
	{
		public RangeAttribute (float min, float max)
		{
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public struct SpriteState
	{
		public Sprite pressedSprite;
	}

	public class Button : Behaviour
	{
		public SpriteState spriteState;

		public void Select ()
		{
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// The scene is replaced at the end of the frame.
		public static void LoadScene (string sceneName)
		{
			Host.pending = sceneName;
		}
	}
}
