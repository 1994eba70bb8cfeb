using UnityEngine;

/// <summary>
/// Scrolls the main texture sideways for a flowing-water look.
/// </summary>
public class WaterAnimation : MonoBehaviour {
    
    public Renderer rend;
    public float scrollSpeed = 0.5f;
    
    // Use this for initialization
     void Start () 
    {
      rend = GetComponent<Renderer>();
    }
    
    // Update is called once per frame
     void Update () 
    {
      // Offset grows without bound; the texture wrap mode decides what it looks like.
      float offset = Time.time * scrollSpeed;
      // Renderer.material makes a copy of the material for this renderer.
      rend.material.SetTextureOffset ("_MainTex", new Vector2 (offset, 0));
    } 
}
