using UnityEngine;

/// <summary>
/// Holds the skid marks CarResourceManager gives a car.
/// </summary>
public class CarDynamics : MonoBehaviour
{
	public Skidmarks skidmarks;
}
