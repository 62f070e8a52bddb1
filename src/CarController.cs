using UnityEngine;

/// <summary>
/// Marks a car as an opponent (aiCar) and holds its AICar, as CarResourceManager sets them.
/// </summary>
public class CarController : MonoBehaviour
{
	public bool aiCar;
	public AICar aiCarScr;
}
