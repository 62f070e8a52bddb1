// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.EventSystems): text and scrollbar holding values, a vertical scroll view.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text;
	}

	public class Scrollbar : MonoBehaviour
	{
		public float size;
	}

	/// <summary>A vertical scroll view: a drag moves content up or down by the pointer's delta.</summary>
	public class ScrollRect : MonoBehaviour
	{
		public RectTransform content;

		public virtual void OnBeginDrag(PointerEventData eventData)
		{
		}

		public virtual void OnDrag(PointerEventData eventData)
		{
			content.anchoredPosition.y += eventData.delta.y;
		}

		public virtual void OnEndDrag(PointerEventData eventData)
		{
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public bool dragging;
		public Vector2 delta;
	}
}
