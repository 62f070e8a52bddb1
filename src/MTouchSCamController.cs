/*
 * Delivers multiple simultaneous touches to MultiTouchable components. A Began touch raycasts from
 * the camera through the touch point, and a hit object with a MultiTouchable gets OnTouchDown and
 * is stored under the finger ID. Later Moved touches for that finger get OnTouchDrag, and Ended or
 * Canceled touches get OnTouchUp and drop the entry. Clear releases all tracked objects at once,
 * as Toggle does when disabling.
 */
using UnityEngine;
using System.Collections.Generic;

public class MTouchSCamController : MonoBehaviour
{
	MultiTouchable touchedObject;
	public Camera cam;
	Touch touch;
	RaycastHit hit;
	Ray ray;
	public LayerMask layerMask;
	private int layerMaskVal;
	public int distance = 100;

	Dictionary<int, MultiTouchable> touchedObjects = new Dictionary<int, MultiTouchable>();

	void Awake()
	{
		Input.multiTouchEnabled = true;
		
		// Read once here, so later changes to layerMask have no effect.
		layerMaskVal = layerMask.value;
	}
	
	void Start()
	{
		if (!cam)
		{
			cam = Camera.main;
		}
	}
	
	void Update()
	{
		if (Input.touchCount > 0)
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				touch = Input.GetTouch(i);
				
				if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
				{
					if(touchedObjects.ContainsKey(touch.fingerId))
					{
						touchedObject = touchedObjects[touch.fingerId];

						// A destroyed component compares false, so OnTouchUp is skipped but the
						// entry is still removed.
						if (touchedObject)
						{
							touchedObject.OnTouchUp();
						}

						touchedObjects.Remove(touch.fingerId);
					}
				}
				else if (touch.phase == TouchPhase.Moved)
				{
					if(touchedObjects.ContainsKey(touch.fingerId))
					{
						touchedObject = touchedObjects[touch.fingerId];
						
						if (touchedObject)
						{
							touchedObject.OnTouchDrag(touch.position);
						}
						else
						{
							// The tracked object has been destroyed mid-drag, so the finger stops
							// being tracked.
							touchedObjects.Remove(touch.fingerId);
						}
					}
				}
				else if (touch.phase == TouchPhase.Began)
				{
					ray = cam.ScreenPointToRay(touch.position);
					hit = new RaycastHit();
					
					if (Physics.Raycast(ray, out hit, distance, layerMaskVal))
					{
						touchedObject = hit.transform.GetComponent<MultiTouchable>();

						if (touchedObject)
						{	
							touchedObject.OnTouchDown(touch.position);

							// Dictionary.Add throws if this finger ID is already tracked.
							touchedObjects.Add(touch.fingerId, touchedObject);
						}
					}
				}
			}
		}
	}
	
	public void Toggle(bool enable)
	{
		gameObject.SetActive(enable);

		if(!enable)
		{
			Clear();
		}
	}

	public void Clear()
	{

		foreach(MultiTouchable touchable in touchedObjects.Values)
		{
			touchable.OnTouchUp();
		}

		touchedObjects.Clear();
	}
	
	public bool IsActive()
	{
		return gameObject.activeSelf;
	}
}
