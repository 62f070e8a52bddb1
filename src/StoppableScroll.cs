using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A ScrollRect whose current drag can be cut off from code: after StopDrag, the next drag event
/// clears dragging and ends the drag, and the next drag start clears the flag.
/// </summary>
public class StoppableScroll : ScrollRect {

	bool dragStop = false;

	public void StopDrag()
	{
		dragStop = true;
	}

	public override void OnBeginDrag(PointerEventData eventData)
	{
		dragStop = false;

		base.OnBeginDrag(eventData);
	}

	public override void OnDrag(PointerEventData eventData)
	{
		if(dragStop)
		{
			eventData.dragging = false;
			this.OnEndDrag(eventData);
		}
		else
		{
			base.OnDrag(eventData);
		}
		
	}
}
