using UnityEngine;

/// <summary>
/// Holds a car reference.
/// </summary>
public class race : MonoBehaviour {
	public GameObject car;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	
	}
}
