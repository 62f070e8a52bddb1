// Stand-in for Unity's engine (UnityEngine): Object, GameObject, Component, Behaviour, MonoBehaviour and Transform, plain and in-memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#pragma warning disable 660, 661

namespace UnityEngine
{
	/// <summary>Base of engine objects; a destroyed one compares equal to null and is false.</summary>
	public class Object
	{
		internal bool destroyed;
		static readonly List<Object> doomed = new List<Object>();

		public virtual string name { get; set; }

		public static bool operator ==(Object a, Object b)
		{
			bool x = a, y = b;
			return !(x || y) || ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

		internal virtual Object Copy() => (Object)MemberwiseClone();

		/// <summary>Clones a GameObject tree into the scene, awake on return; any other Object is copied shallowly.</summary>
		public static Object Instantiate(Object original)
		{
			if (!(original is GameObject g))
			{
				return original.Copy();
			}
			var map = new Dictionary<Object, Object>();
			GameObject r;
			GameObject.hold++;
			try
			{
				r = Copy(g, null, map);
				foreach (var p in map)
				{
					if (p.Key is Component s)
					{
						// Fresh component: public fields copied, references into the tree re-pointed.
						foreach (var f in s.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
						{
							f.SetValue(p.Value, Map(f.GetValue(s), map));
						}
						if (s is Behaviour b)
						{
							((Behaviour)p.Value).en = b.en;
						}
					}
				}
			}
			finally
			{
				GameObject.hold--;
			}
			r.name += "(Clone)";
			r.Refresh();
			return r;
		}

		static GameObject Copy(GameObject s, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(s.name) { self = s.self };
			map[s] = g;
			foreach (var c in s.comps)
			{
				map[c] = c.GetType() == typeof(Transform) ? g.transform : g.AddComponent(c.GetType());
			}
			if (parent is object)
			{
				g.transform.SetParent(parent, false);
			}
			foreach (var k in s.transform.kids)
			{
				Copy(k.go, g.transform, map);
			}
			return g;
		}

		static object Map(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o)
			{
				return map.TryGetValue(o, out var n) ? n : o;
			}
			if (v is Array a)
			{
				a = (Array)a.Clone();
				for (int i = 0; i < a.Length; i++)
				{
					a.SetValue(Map(a.GetValue(i), map), i);
				}
				return a;
			}
			return v;
		}

		/// <summary>Destroys at the end of the frame: a GameObject with its children, or one component.</summary>
		public static void Destroy(Object obj)
		{
			if (obj)
			{
				doomed.Add(obj);
			}
		}

		public static void DestroyImmediate(Object obj) => Kill(obj);

		/// <summary>Keeps a root GameObject through level loads.</summary>
		public static void DontDestroyOnLoad(Object target) => ((GameObject)target).keep = true;

		internal static void Flush()
		{
			while (doomed.Count > 0)
			{
				var o = doomed[0];
				doomed.RemoveAt(0);
				Kill(o);
			}
		}

		internal static void Kill(Object o)
		{
			if (!o)
			{
				return;
			}
			if (o is GameObject g)
			{
				foreach (var k in g.transform.kids.ToArray())
				{
					Kill(k.go);
				}
				foreach (var c in g.comps.ToArray())
				{
					Kill(c);
				}
				g.transform.p?.kids.Remove(g.transform);
				GameObject.all.Remove(g);
			}
			else if (o is Component c)
			{
				(c as Behaviour)?.Die();
				c.go.comps.Remove(c);
			}
			o.destroyed = true;
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		/// <summary>While hold is above 0 no messages are sent; while assets is above 0 new objects are assets.</summary>
		internal static int hold, assets;
		internal readonly List<Component> comps = new List<Component>();
		internal bool self = true, asset, keep;

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			asset = assets > 0;
			if (!asset)
			{
				all.Add(this);
			}
			AddComponent<Transform>();
		}

		public Transform transform { get; private set; }
		public bool activeSelf => self;
		public bool activeInHierarchy => self && (transform.p is null || transform.p.go.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (self != value)
			{
				self = value;
				Refresh();
			}
		}

		/// <summary>Brings every behaviour of this tree in line with its active state (Awake, OnEnable, OnDisable).</summary>
		internal void Refresh()
		{
			foreach (var c in comps.ToArray())
			{
				(c as Behaviour)?.Sync();
			}
			foreach (var k in transform.kids.ToArray())
			{
				k.go.Refresh();
			}
		}

		internal static void WakeAll()
		{
			foreach (var g in all.ToArray())
			{
				foreach (var c in g.comps.ToArray())
				{
					(c as Behaviour)?.Sync();
				}
			}
		}

		/// <summary>Adds a component; a Transform type (RectTransform) replaces the object's transform.</summary>
		public Component AddComponent(Type componentType)
		{
			var c = (Component)Activator.CreateInstance(componentType, true);
			c.go = this;
			if (c is Transform t)
			{
				if (transform is Transform o)
				{
					t.localPosition = o.localPosition;
					t.localRotation = o.localRotation;
					t.localScale = o.localScale;
					t.kids = o.kids;
					t.kids.ForEach(k => k.p = t);
					t.p = o.p;
					if (t.p is object)
					{
						t.p.kids[t.p.kids.IndexOf(o)] = t;
					}
					comps.Remove(o);
					o.destroyed = true;
				}
				comps.Insert(0, t);
				transform = t;
				return t;
			}
			comps.Add(c);
			if (c is Behaviour b && !asset)
			{
				Behaviour.live.Add(b);
				b.Sync();
			}
			return c;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => comps.OfType<T>().ToArray();

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var r = new List<T>();
			Collect(r, includeInactive);
			return r.ToArray();
		}

		void Collect<T>(List<T> r, bool inactive)
		{
			if (inactive || activeInHierarchy)
			{
				r.AddRange(comps.OfType<T>());
			}
			foreach (var k in transform.kids)
			{
				k.go.Collect(r, inactive);
			}
		}

		/// <summary>Calls the named method (any visibility) on every behaviour, with value if it takes one.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (var c in comps.ToArray())
			{
				(c as Behaviour)?.Send(methodName, value);
			}
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public Renderer renderer => GetComponent<Renderer>();

		public override string name
		{
			get => go.name;
			set => go.name = value;
		}

		public T GetComponent<T>() => go.GetComponent<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
	}

	/// <summary>A component with enabled and the message lifecycle.</summary>
	public class Behaviour : Component
	{
		internal static readonly List<Behaviour> live = new List<Behaviour>();
		static readonly Dictionary<(Type, string), MethodInfo> found = new Dictionary<(Type, string), MethodInfo>();
		internal bool en = true, awoken, started, on;

		public bool enabled
		{
			get => en;
			set
			{
				en = value;
				Sync();
			}
		}

		public bool isActiveAndEnabled => en && go.activeInHierarchy;

		internal void Sync()
		{
			if (destroyed || go.asset || GameObject.hold > 0)
			{
				return;
			}
			if (!go.activeInHierarchy)
			{
				Set(false);
				(this as MonoBehaviour)?.StopAllCoroutines();
				return;
			}
			if (!awoken)
			{
				awoken = true;
				Send("Awake");
			}
			Set(isActiveAndEnabled && !destroyed);
		}

		void Set(bool value)
		{
			if (on != value)
			{
				on = value;
				Send(value ? "OnEnable" : "OnDisable");
			}
		}

		internal void Die()
		{
			Set(false);
			if (awoken)
			{
				Send("OnDestroy");
			}
			live.Remove(this);
			(this as MonoBehaviour)?.StopAllCoroutines();
		}

		/// <summary>The instance method of that name (any visibility, up the base types) taking at most one argument.</summary>
		internal static MethodInfo Find(Type type, string name)
		{
			if (!found.TryGetValue((type, name), out var m))
			{
				for (var t = type; m == null && t != null; t = t.BaseType)
				{
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length < 2);
				}
				found[(type, name)] = m;
			}
			return m;
		}

		/// <summary>
		/// Sends a message; one returning IEnumerator (such as Start) runs as a coroutine. What it throws is logged, as
		/// Unity does.
		/// </summary>
		internal bool Send(string name, object arg = null)
		{
			var m = Find(GetType(), name);
			if (m == null)
			{
				return false;
			}
			try
			{
				var args = m.GetParameters().Length == 1 ? new[] { arg } : null;
				if (m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null) is IEnumerator e)
				{
					((MonoBehaviour)this).StartCoroutine(e);
				}
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			return true;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		class Call
		{
			internal MonoBehaviour b;
			internal string m;
			internal double t;
		}

		static readonly List<Call> calls = new List<Call>();
		static readonly List<Coroutine> routines = new List<Coroutine>();

		/// <summary>Calls the named method (any visibility) once time seconds have passed, in the frame loop.</summary>
		public void Invoke(string methodName, float time) => calls.Add(new Call { b = this, m = methodName, t = Time.now + time });
		public void CancelInvoke() => calls.RemoveAll(c => ReferenceEquals(c.b, this));
		public void CancelInvoke(string methodName) => calls.RemoveAll(c => ReferenceEquals(c.b, this) && c.m == methodName);

		/// <summary>Runs the routine to its first yield now, then one step a frame from the next (a yielded WWW is waited for).</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine { b = this, e = routine, t = Time.now };
			routines.Add(c);
			if (!c.Step())
			{
				routines.Remove(c);
			}
			return c;
		}

		public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Find(GetType(), methodName).Invoke(this, null));

		public void StopAllCoroutines()
		{
			foreach (var c in routines)
			{
				c.dead |= ReferenceEquals(c.b, this);
			}
			routines.RemoveAll(c => c.dead);
		}

		/// <summary>The frame's due Invokes, then one step of each coroutine started before this frame.</summary>
		internal static void Tick()
		{
			foreach (var c in calls.ToArray())
			{
				if (c.t <= Time.now + 1e-6 && calls.Remove(c) && c.b && !c.b.Send(c.m))
				{
					Debug.LogError("Trying to Invoke method: " + c.b.GetType().Name + "." + c.m + " couldn't be called.");
				}
			}
			foreach (var c in routines.ToArray())
			{
				if (!c.dead && c.t < Time.now && (c.b.destroyed || !c.Step()))
				{
					c.dead = true;
					routines.Remove(c);
				}
			}
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour b;
		internal IEnumerator e;
		internal bool dead;
		internal double t;

		internal bool Step()
		{
			try
			{
				return e.Current is WWW w && !w.isDone || e.MoveNext();
			}
			catch (Exception x)
			{
				Debug.LogException(x);
				return false;
			}
		}
	}

	/// <summary>Place in the hierarchy; world position is the sum of local positions up the parents.</summary>
	public class Transform : Component
	{
		internal Transform p;
		internal List<Transform> kids = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get => p;
			set => SetParent(value);
		}

		public void SetParent(Transform parent, bool worldPositionStays = true)
		{
			var w = position;
			var r = rotation;
			p?.kids.Remove(this);
			p = parent;
			parent?.kids.Add(this);
			if (worldPositionStays)
			{
				position = w;
				rotation = r;
			}
			go.Refresh();
		}

		public Vector3 position
		{
			get => p is null ? localPosition : p.position + localPosition;
			set => localPosition = p is null ? value : value - p.position;
		}

		public Quaternion rotation
		{
			get => p is null ? localRotation : p.rotation * localRotation;
			set => localRotation = p is null ? value : Quaternion.Inverse(p.rotation) * value;
		}

		public int childCount => kids.Count;
		public Transform GetChild(int index) => kids[index];
		public void LookAt(Vector3 worldPosition, Vector3 worldUp) => rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta, anchoredPosition;
	}
}
