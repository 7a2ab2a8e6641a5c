// Stand-in for the Unity engine's physics queries (UnityEngine.Physics, Collider, BoxCollider,
// SphereCollider, CapsuleCollider, Bounds, Ray, RaycastHit): colliders hold their shape and give
// their world bounds (an axis-aligned box, rotation not applied); Physics.Raycast and OverlapSphere
// test those boxes of the enabled colliders of the active objects on the layers asked for. Nothing
// is simulated: no rigid bodies, no collision or trigger messages.
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
	public struct Bounds
	{
		private Vector3 _center;
		private Vector3 _extents;

		public Bounds(Vector3 center, Vector3 size)
		{
			_center = center;
			_extents = 0.5f * size;
		}

		public Vector3 center
		{
			get { return _center; }
			set { _center = value; }
		}

		public Vector3 extents
		{
			get { return _extents; }
			set { _extents = value; }
		}

		public Vector3 min
		{
			get { return _center - _extents; }
		}

		public Vector3 max
		{
			get { return _center + _extents; }
		}

		public float SqrDistance(Vector3 point)
		{
			Vector3 lo = min, hi = max;
			float dx = Mathf.Max(0f, Mathf.Max(lo.x - point.x, point.x - hi.x));
			float dy = Mathf.Max(0f, Mathf.Max(lo.y - point.y, point.y - hi.y));
			float dz = Mathf.Max(0f, Mathf.Max(lo.z - point.z, point.z - hi.z));
			return dx * dx + dy * dy + dz * dz;
		}
	}

	public struct Ray
	{
		private Vector3 _origin;
		private Vector3 _direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			_origin = origin;
			_direction = direction.normalized;
		}

		public Vector3 origin
		{
			get { return _origin; }
		}

		public Vector3 direction
		{
			get { return _direction; }
		}

		public Vector3 GetPoint(float distance)
		{
			return _origin + distance * _direction;
		}
	}

	public struct RaycastHit
	{
		internal Collider _collider;

		public Vector3 point;
		public float distance;

		public Collider collider
		{
			get { return _collider; }
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		// in world space
		public Bounds bounds
		{
			get { return new Bounds(transform.TransformPoint(localCenter()), Vector3.Scale(localSize(), abs(transform.lossyScale))); }
		}

		internal virtual Vector3 localCenter()
		{
			return Vector3.zero;
		}

		internal virtual Vector3 localSize()
		{
			return Vector3.zero;
		}

		private static Vector3 abs(Vector3 v)
		{
			return new Vector3(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z));
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override Vector3 localCenter() { return center; }
		internal override Vector3 localSize() { return size; }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;

		internal override Vector3 localCenter() { return center; }
		internal override Vector3 localSize() { return 2f * radius * Vector3.one; }
	}

	// upright (along y)
	public class CapsuleCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		public float height = 2f;

		internal override Vector3 localCenter() { return center; }
		internal override Vector3 localSize() { return new Vector3(2f * radius, Mathf.Max(height, 2f * radius), 2f * radius); }
	}

	public sealed class Physics
	{
		public const int AllLayers = ~0;

		private Physics()
		{
		}

		private static List<Collider> colliders(int layerMask)
		{
			List<Collider> found = new List<Collider>();
			foreach (GameObject go in Engine.LiveObjects()) {
				if (!go.activeInHierarchy || 0 == ((1 << go.layer) & layerMask))
					continue;
				foreach (Collider c in go.GetComponents<Collider>()) {
					if (c.enabled)
						found.Add(c);
				}
			}
			return found;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return OverlapSphere(position, radius, AllLayers);
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			return colliders(layerMask).FindAll(c => c.bounds.SqrDistance(position) <= radius * radius).ToArray();
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			RaycastHit hit;
			return Raycast(origin, direction, out hit, distance, layerMask);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			if (dir.sqrMagnitude < 0.5f)
				return false;
			bool found = false;
			foreach (Collider c in colliders(layerMask)) {
				float t;
				// t is 0 when the origin lies inside a box, so a cast that starts inside a
				// collider reports that collider at distance 0. Unity's raycasts do not detect
				// colliders that contain their origin.
				if (!intersect(c.bounds, origin, dir, out t) || t > distance || (found && t >= hitInfo.distance))
					continue;
				found = true;
				hitInfo.distance = t;
				hitInfo.point = origin + t * dir;
				hitInfo._collider = c;
			}
			return found;
		}

		// the ray's entry into the box (0 when it starts inside)
		private static bool intersect(Bounds b, Vector3 origin, Vector3 dir, out float t)
		{
			float tMin = 0f, tMax = float.MaxValue;
			float[] o = { origin.x, origin.y, origin.z };
			float[] d = { dir.x, dir.y, dir.z };
			float[] lo = { b.min.x, b.min.y, b.min.z };
			float[] hi = { b.max.x, b.max.y, b.max.z };
			for (int i = 0; i < 3; i++) {
				if (Mathf.Abs(d[i]) < 1e-6f) {
					if (o[i] < lo[i] || o[i] > hi[i]) {
						t = 0f;
						return false;
					}
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i];
				float t2 = (hi[i] - o[i]) / d[i];
				tMin = Mathf.Max(tMin, Mathf.Min(t1, t2));
				tMax = Mathf.Min(tMax, Mathf.Max(t1, t2));
			}
			t = tMin;
			return tMin <= tMax;
		}
	}
}
