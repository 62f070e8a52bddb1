using UnityEngine;

/// <summary>
/// Drives an opponent car.
/// </summary>
public class AICar : MonoBehaviour
{
}
