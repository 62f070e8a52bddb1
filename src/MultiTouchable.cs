/*
 * Base class whose empty virtual callbacks MTouchSCamController calls, passing screen positions.
 */
using UnityEngine;

public abstract class MultiTouchable : MonoBehaviour
{
	public virtual void OnTouchDown(Vector2 position)
	{
	}
	
	public virtual void OnTouchDrag(Vector2 position)
	{
	}
	
	public virtual void OnTouchUp()
	{
	}
}
