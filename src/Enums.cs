using UnityEngine;

/// <summary>
/// Tells player-driven bikes apart from AI ones.
/// </summary>
public enum CharacterMode{
	Player,
	AI
}

public enum ControlMode{
    simple = 01,   // Very basic control i.e: only accelerate and steering //  
    touch = 02,  // More advanced control i.e : Accelerate, steering, and braking.
}
