using UnityEngine;

/// <summary>
/// A car's physics; leaves its skid marks through skidmarks.
/// </summary>
public class CarDynamics : MonoBehaviour
{
	public Skidmarks skidmarks;
}
