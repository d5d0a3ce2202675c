using UnityEngine;

/// <summary>
/// Starts a mission. GameDialogs refuses Escape-pause while again is true, and sets it on every
/// dialog, so each mission clears it at its start.
/// </summary>
public class startmission : MonoBehaviour {
	public static bool again;

	void Start () {
		again = false;
	}
}
