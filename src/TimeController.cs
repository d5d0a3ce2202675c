using UnityEngine;

/// <summary>
/// Holds whether the game is paused; GameDialogs sets it.
/// </summary>
public class TimeController : MonoBehaviour {
	public static bool isGamePaused;
}
