/*
 * Scales the object by Device.ScreenAspectRaw over 1.7777778 (16:9); a value of 1.3333 gives
 * ×0.75.
 */
using UnityEngine;

public class ScaleToRatio : MonoBehaviour {

	void Start()
	{
		transform.localScale *= (Device.ScreenAspectRaw / (1.7777778f));
	}
}
