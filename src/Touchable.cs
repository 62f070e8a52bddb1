/*
 * Base class with empty touch callbacks for STouchSCamController to call.
 */
using UnityEngine;

public abstract class Touchable : MonoBehaviour
{
	public virtual void OnTouchDown()
	{
	}
	
	public virtual void OnTouchDrag()
	{
	}
	
	public virtual void OnTouchUp()
	{
	}
}
