// Stand-in for Unity's engine (UnityEngine): orthographic cameras, box colliders and raycasts.
using System;
using System.Linq;

namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public struct LayerMask
	{
		public int value;

		public static implicit operator LayerMask(int value) => new LayerMask { value = value };
	}

	/// <summary>An axis-aligned box at its object's world position; size is taken as world size.</summary>
	public class BoxCollider : Component
	{
		public Vector3 size = Vector3.one;
	}

	public static class Physics
	{
		/// <summary>The nearest box collider on an object active in hierarchy; every object is on layer 0.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -1)
		{
			hitInfo = new RaycastHit();
			bool any = false;
			foreach (var g in GameObject.all)
			{
				if (g.activeInHierarchy && (layerMask & 1) != 0)
				{
					foreach (var b in g.comps.OfType<BoxCollider>())
					{
						if (Hit(ray, g.transform.position, b.size / 2, out float d) && d <= maxDistance)
						{
							maxDistance = d;
							any = true;
							hitInfo = new RaycastHit { transform = g.transform };
						}
					}
				}
			}
			return any;
		}

		static bool Hit(Ray ray, Vector3 center, Vector3 half, out float near)
		{
			near = 0;
			float far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i] - center[i], d = ray.direction[i], h = Math.Abs(half[i]);
				if (Math.Abs(d) < 1e-9f)
				{
					if (Math.Abs(o) > h)
					{
						return false;
					}
				}
				else
				{
					float a = (-h - o) / d, b = (h - o) / d;
					near = Math.Max(near, Math.Min(a, b));
					far = Math.Min(far, Math.Max(a, b));
				}
			}
			return near <= far;
		}
	}

	/// <summary>A camera; every projection is orthographic, orthographicSize being half the screen height in world units.</summary>
	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5;
		public int eventMask = -1;

		/// <summary>The first enabled camera active in the scene.</summary>
		public static Camera main => live.OfType<Camera>().FirstOrDefault(c => c.isActiveAndEnabled);

		Vector3 Offset(Vector3 p)
		{
			float k = orthographicSize * 2 / Screen.height;
			return transform.rotation * new Vector3((p.x - Screen.width / 2f) * k, (p.y - Screen.height / 2f) * k, p.z);
		}

		public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position + Offset(new Vector3(position.x, position.y)), transform.rotation * Vector3.forward);
		public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + Offset(position);

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			var d = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float k = Screen.height / (orthographicSize * 2);
			return new Vector3(d.x * k + Screen.width / 2f, d.y * k + Screen.height / 2f, d.z);
		}
	}
}
