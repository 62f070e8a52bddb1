using UnityEngine;

/// <summary>
/// Skid mark trail drawn behind a car's wheels.
/// </summary>
public class Skidmarks : MonoBehaviour
{
}
