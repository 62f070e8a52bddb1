/*
 * Stops the attached camera from sending mouse events to any layer.
 */
using UnityEngine;

public class EventMaskDisabler : MonoBehaviour
{
	void Awake()
	{
		Camera cam = GetComponent<Camera>();

		if(cam != null)
		{
			cam.eventMask = 0;
		}
	}
}
