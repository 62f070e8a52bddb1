using UnityEngine;

/// <summary>
/// Picks the speed limits of an opponent car.
/// </summary>
public class AISpeedLimitsSelector : MonoBehaviour
{
}
