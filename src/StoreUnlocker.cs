/*
 * Slide-to-unlock handle: dragging moves it between startX and endX, passing 90% of the way
 * requests the unlock once, and releasing early lets Update ease it back to startX.
 */
using UnityEngine;

public class StoreUnlocker : Touchable
{	
	private Transform tf;
	public Camera mainCam;
	public float startX;
	public float endX;

	private float length;

	private bool unlockTriggered;

	public StorePage control;
	
	private void Awake()
	{
		tf = transform;

		length = endX - startX;

		// Update runs only while the handle slides back, so it starts disabled.
		enabled = false;
	}

	private void Update()
	{
		//Handle resetting touch and control sliding back
		float ratio = (tf.localPosition.x - startX)/length;
		
		if(ratio <= 0.01f)
		{
			enabled = false;
			tf.SetLocalPositionX(startX);
		}
		else
		{	
			// Keeps 90% of the offset per frame, e.g. ratio 0.5 becomes 0.45 then 0.405, until it
			// is at most 0.01 and snaps to startX.
			tf.SetLocalPositionX(startX + length * (ratio)* 0.9f);
		}
	}
	
	public override void OnTouchDown()
	{
		// Stops the slide-back so the handle follows the finger.
		enabled = false;
	}

	public override void OnTouchDrag()
	{
		Vector3 mouseCoors = mainCam.ScreenToWorldPoint(Input.mousePosition);
		float newX = Mathf.Clamp(mouseCoors.x, startX, endX);
		tf.SetLocalPositionX(newX);
		float ratio = (newX - startX)/length;

		// unlockTriggered keeps one drag from sending repeated purchase requests.
		if(ratio > 0.9f && !unlockTriggered)
		{
			TriggerUnlock();
		}
	}
	
	public override void OnTouchUp()
	{
		if(!unlockTriggered)
		{
			enabled = true;
		}
	}

	private void TriggerUnlock()
	{
		unlockTriggered = true;
		// ResetUnlock is handed to Reinvoke with 3f; it clears the flag and re-enables Update so
		// the handle returns.
		this.Reinvoke(ResetUnlock, 3f);
		control.UnlockAction();
	}

	private void ResetUnlock()
	{
		unlockTriggered = false;
		enabled = true;
	}
}
