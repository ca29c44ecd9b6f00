// Stand-in for Unity physics: colliders as boxes, Physics.Raycast by layer mask, OnTriggerEnter when a trigger starts to overlap.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		internal virtual Vector3 LocalSize
		{
			get { return Vector3.zero; }
		}

		public Vector3 center;

		internal bool Live
		{
			get { return enabled && !destroyed && !gameObject.template && gameObject.activeInHierarchy; }
		}

		internal void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 middle = transform.TransformPoint(center);
			Vector3 scale = transform.lossyScale;
			Vector3 half = Vector3.Scale(LocalSize, new Vector3(Math.Abs(scale.x), Math.Abs(scale.y), Math.Abs(scale.z))) * 0.5f;
			min = middle - half;
			max = middle + half;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		internal override Vector3 LocalSize
		{
			get { return size; }
		}
	}

	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f;
		public float height = 2f;
		public int direction = 1;

		internal override Vector3 LocalSize
		{
			get
			{
				float length = Math.Max(height, radius * 2f);
				return new Vector3(direction == 0 ? length : radius * 2f, direction == 1 ? length : radius * 2f, direction == 2 ? length : radius * 2f);
			}
		}
	}

	public class Rigidbody : Component
	{
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
	}

	public static class Physics
	{
		static readonly HashSet<(Collider, Collider)> overlapping = new HashSet<(Collider, Collider)>();

		static List<Collider> LiveColliders()
		{
			return Host.Objects.SelectMany(go => go.GetComponents<Collider>()).Where(c => c.Live).ToList();
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float best = maxDistance;
			foreach (Collider collider in LiveColliders())
			{
				if ((layerMask & (1 << collider.gameObject.layer)) == 0)
				{
					continue;
				}
				float distance;
				if (Intersect(ray, collider, out distance) && distance <= best)
				{
					best = distance;
					hitInfo = new RaycastHit { collider = collider, point = ray.origin + ray.direction * distance };
				}
			}
			return hitInfo.collider != null;
		}

		static bool Intersect(Ray ray, Collider collider, out float distance)
		{
			Vector3 min, max;
			collider.Bounds(out min, out max);
			float near = 0f;
			float far = float.PositiveInfinity;
			distance = 0f;
			float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z };
			float[] direction = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] low = { min.x, min.y, min.z };
			float[] high = { max.x, max.y, max.z };
			for (int axis = 0; axis < 3; axis++)
			{
				if (Math.Abs(direction[axis]) < 1e-8f)
				{
					if (origin[axis] < low[axis] || origin[axis] > high[axis])
					{
						return false;
					}
					continue;
				}
				float t1 = (low[axis] - origin[axis]) / direction[axis];
				float t2 = (high[axis] - origin[axis]) / direction[axis];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
				if (near > far)
				{
					return false;
				}
			}
			distance = near;
			return true;
		}

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 minA, maxA, minB, maxB;
			a.Bounds(out minA, out maxA);
			b.Bounds(out minB, out maxB);
			return minA.x <= maxB.x && maxA.x >= minB.x && minA.y <= maxB.y && maxA.y >= minB.y && minA.z <= maxB.z && maxA.z >= minB.z;
		}

		internal static void CheckTriggers()
		{
			List<Collider> colliders = LiveColliders();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i];
					Collider b = colliders[j];
					if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Overlap(a, b))
					{
						now.Add((a, b));
						if (!overlapping.Contains((a, b)))
						{
							Notify(a, b);
							Notify(b, a);
						}
					}
				}
			}
			overlapping.Clear();
			overlapping.UnionWith(now);
		}

		static void Notify(Collider target, Collider other)
		{
			if (target.Live && other.Live)
			{
				foreach (MonoBehaviour behaviour in target.gameObject.GetComponents<MonoBehaviour>())
				{
					if (behaviour.enabled)
					{
						Host.Call(behaviour, "OnTriggerEnter", new object[] { other });
					}
				}
			}
		}
	}
}
