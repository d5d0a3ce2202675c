using UnityEngine;

/// <summary>
/// A car component that pcar1 switches on and off with the vehicle mode.
/// </summary>
public class VehicleControl : MonoBehaviour {
}
