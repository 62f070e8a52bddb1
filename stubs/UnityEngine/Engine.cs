// Stand-in for Unity's player loop (UnityEngine): the host's entry to step frames, feed input, register levels and prefabs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		public static float step = 1f / 30f;
		public static string dataFolder;
		public static string resourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static bool quit;
		static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
		static readonly List<Action> later = new List<Action>();

		/// <summary>The builder of Application.LoadLevel(name); it runs with messages held back.</summary>
		public static void RegisterLevel(string name, Action build) => levels[name] = build;

		/// <summary>What Resources.Load(path) returns.</summary>
		public static void RegisterPrefab(string path, Object prefab) => prefabs[path] = prefab;

		/// <summary>Runs build with no messages; what it makes is an asset: out of the scene until instantiated.</summary>
		public static GameObject Asset(Func<GameObject> build)
		{
			GameObject.assets++;
			try
			{
				return build();
			}
			finally
			{
				GameObject.assets--;
			}
		}

		/// <summary>Runs action at the start of the next frame.</summary>
		public static void Later(Action action) => later.Add(action);

		public static void Touch(TouchPhase phase, Vector2 screenPosition, int fingerId = 0) =>
			Input.queued.Add(new Touch { phase = phase, position = screenPosition, fingerId = fingerId });

		public static void Key(KeyCode key) => Input.keysQueued.Add(key);

		/// <summary>Live scene objects, in creation order.</summary>
		public static IEnumerable<GameObject> Objects => GameObject.all.ToArray();

		/// <summary>
		/// One frame: finished WWWs, Later actions, input, OnMouseDown, Start, Update, Invokes, coroutines, then the Destroy queue and
		/// a pending level load.
		/// </summary>
		public static void Frame()
		{
			Time.now += step;
			WWW.Settle();
			var actions = later.ToArray();
			later.Clear();
			foreach (var a in actions)
			{
				try
				{
					a();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
			Input.Next();
			if (Input.touches.Count > 0 && Input.touches[0].phase == TouchPhase.Began)
			{
				foreach (var c in Behaviour.live.OfType<Camera>().ToArray())
				{
					if (c.eventMask != 0 && c.isActiveAndEnabled && Physics.Raycast(c.ScreenPointToRay(Input.touches[0].position), out var hit, float.PositiveInfinity, c.eventMask))
					{
						hit.transform.gameObject.SendMessage("OnMouseDown");
					}
				}
			}
			foreach (var b in Behaviour.live.ToArray())
			{
				if (b.on && !b.started)
				{
					b.started = true;
					b.Send("Start");
				}
			}
			foreach (var b in Behaviour.live.ToArray())
			{
				if (b.on && b.started)
				{
					b.Send("Update");
				}
			}
			MonoBehaviour.Tick();
			Object.Flush();
			if (Application.next is string level)
			{
				Application.next = null;
				foreach (var g in GameObject.all.ToArray())
				{
					if (g.transform.parent is null && !g.keep)
					{
						Object.Kill(g);
					}
				}
				Application.loadedLevelName = level;
				if (levels.TryGetValue(level, out var build))
				{
					GameObject.hold++;
					try
					{
						build();
					}
					finally
					{
						GameObject.hold--;
					}
				}
				GameObject.WakeAll();
				Object.Flush();
				Debug.Log("Loaded level " + level);
			}
		}
	}
}
