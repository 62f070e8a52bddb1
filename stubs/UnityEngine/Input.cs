// Stand-in for Unity's engine (UnityEngine): touch and key input, fed by the host through Engine.Touch and Engine.Key.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>The touches and keys queued before a frame are current during that frame only.</summary>
	public static class Input
	{
		internal static List<Touch> touches = new List<Touch>(), queued = new List<Touch>();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysQueued = new HashSet<KeyCode>();
		public static bool multiTouchEnabled = true;

		/// <summary>Where the first touch is or last was.</summary>
		public static Vector3 mousePosition;

		public static int touchCount => multiTouchEnabled ? touches.Count : Math.Min(touches.Count, 1);
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

		internal static void Next()
		{
			(touches, queued) = (queued, touches);
			queued.Clear();
			(keys, keysQueued) = (keysQueued, keys);
			keysQueued.Clear();
			if (touches.Count > 0)
			{
				mousePosition = touches[0].position;
			}
		}
	}
}
