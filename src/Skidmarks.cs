/*
 * An empty component; Levels attaches it to the skidmarks prefab.
 */
using UnityEngine;

public class Skidmarks : MonoBehaviour
{
}
