// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.EventSystems): text, scrollbar and scroll view components holding values.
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

	public class ScrollRect : MonoBehaviour
	{
		public virtual void OnBeginDrag(PointerEventData eventData)
		{
		}

		public virtual void OnDrag(PointerEventData eventData)
		{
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
	}
}
