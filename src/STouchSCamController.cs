/*
 * Single-touch counterpart of MTouchSCamController. It turns multi-touch input off, reads only the
 * first touch each frame and tracks at most one Touchable at a time.
 */
using UnityEngine;

public class STouchSCamController : MonoBehaviour
{
	Touchable touchedObject;
	public Camera cam;
	Touch touch;
	RaycastHit hit;
	Ray ray;
	public LayerMask layerMask;
	private int layerMaskVal;
	public int distance = 100;

	void Awake()
	{
		// Affects input globally, so it conflicts with MTouchSCamController, which sets the same
		// flag to true.
		Input.multiTouchEnabled = false;
		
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
			touch = Input.GetTouch(0);
			
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				if (touchedObject)
				{
					touchedObject.OnTouchUp();
					touchedObject = null;
				}
			}
			else if (touch.phase == TouchPhase.Moved)
			{
				if (touchedObject)
				{
					touchedObject.OnTouchDrag();
				}
			}
			else if (touch.phase == TouchPhase.Began)
			{
				ray = cam.ScreenPointToRay(touch.position);
				hit = new RaycastHit();
				
				if (Physics.Raycast(ray, out hit, distance, layerMaskVal))
				{
					// A hit without a Touchable sets the reference to null, while a missed raycast
					// keeps the previous one.
					touchedObject = hit.transform.GetComponent<Touchable>();
					if (touchedObject)
					{
						touchedObject.OnTouchDown();
					}
				}
			}
		}
	}
	
	public void Toggle(bool enable)
	{
		gameObject.SetActive(enable);
		// Releases the held object so it does not stay pressed while the controller is inactive.
		if (!enable && touchedObject)
		{
			touchedObject.OnTouchUp();
			touchedObject = null;
		}
	}
	
	public bool IsActive()
	{
		return gameObject.activeSelf;
	}
}
