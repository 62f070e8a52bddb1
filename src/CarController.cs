using UnityEngine;

/// <summary>
/// Steers a car from the player's input, or from aiCarScr when aiCar is set.
/// </summary>
public class CarController : MonoBehaviour
{
	public bool aiCar;
	public AICar aiCarScr;
}
