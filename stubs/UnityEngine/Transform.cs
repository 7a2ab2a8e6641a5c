// Stand-in for the Unity engine (UnityEngine.Transform): parent/child, local and world
// position, rotation and scale. Setting parent keeps the world position, as in Unity.
using System.Collections;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal readonly List<Transform> _children = new List<Transform>();
		private Vector3 _localPosition = Vector3.zero;
		private Quaternion _localRotation = Quaternion.identity;
		private Vector3 _localScale = Vector3.one;

		protected Transform()
		{
		}

		public Vector3 localPosition
		{
			get { return _localPosition; }
			set { _localPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return _localRotation; }
			set { _localRotation = value; }
		}

		public Vector3 localScale
		{
			get { return _localScale; }
			set { _localScale = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return _localRotation.eulerAngles; }
			set { _localRotation = Quaternion.Euler(value); }
		}

		public Vector3 position
		{
			get { return ReferenceEquals(_parent, null) ? _localPosition : _parent.TransformPoint(_localPosition); }
			set { _localPosition = ReferenceEquals(_parent, null) ? value : _parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return ReferenceEquals(_parent, null) ? _localRotation : _parent.rotation * _localRotation; }
			set { _localRotation = ReferenceEquals(_parent, null) ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale
		{
			// Multiplies the scales axis by axis and ignores rotation. Unity takes lossyScale from
			// the whole world matrix, so the results differ under a rotated parent with uneven
			// scale.
			get { return ReferenceEquals(_parent, null) ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
		}

		public Vector3 right
		{
			get { return rotation * Vector3.right; }
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
		}

		public Transform parent
		{
			get { return _parent; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			if (ReferenceEquals(newParent, _parent))
				return;
			Vector3 worldPos = position;
			Quaternion worldRot = rotation;
			Vector3 worldScale = lossyScale;
			bool wasActive = gameObject.activeInHierarchy;

			if (!ReferenceEquals(_parent, null))
				_parent._children.Remove(this);
			_parent = newParent;
			if (!ReferenceEquals(newParent, null))
				newParent._children.Add(this);

			if (worldPositionStays) {
				position = worldPos;
				rotation = worldRot;
				Vector3 parentScale = ReferenceEquals(_parent, null) ? Vector3.one : _parent.lossyScale;
				_localScale = new Vector3(safeDiv(worldScale.x, parentScale.x), safeDiv(worldScale.y, parentScale.y), safeDiv(worldScale.z, parentScale.z));
			}
			if (wasActive != gameObject.activeInHierarchy)
				Engine.RefreshTree(gameObject);
		}

		private static float safeDiv(float a, float b)
		{
			return b == 0f ? a : a / b;
		}

		public Transform root
		{
			get {
				Transform t = this;
				while (!ReferenceEquals(t._parent, null))
					t = t._parent;
				return t;
			}
		}

		public int childCount
		{
			get { return _children.Count; }
		}

		public int GetChildCount()
		{
			return _children.Count;
		}

		public Transform GetChild(int index)
		{
			return _children[index];
		}

		// a child by name, or by path "child/grandchild"
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/')) {
				Transform next = null;
				foreach (Transform child in t._children) {
					if (child.name == part) {
						next = child;
						break;
					}
				}
				if (ReferenceEquals(next, null))
					return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}

		public bool IsChildOf(Transform parent)
		{
			for (Transform t = this; !ReferenceEquals(t, null); t = t._parent) {
				if (ReferenceEquals(t, parent))
					return true;
			}
			return false;
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			return position + rotation * Vector3.Scale(lossyScale, point);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 s = lossyScale;
			Vector3 p = Quaternion.Inverse(rotation) * (point - position);
			return new Vector3(safeDiv(p.x, s.x), safeDiv(p.y, s.y), safeDiv(p.z, s.z));
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}

		public Vector3 InverseTransformDirection(Vector3 direction)
		{
			return Quaternion.Inverse(rotation) * direction;
		}

		/// <summary>
		/// Adds the offset straight to localPosition, so it is taken in the parent's space. Unity's
		/// Translate(Vector3) moves along the transform's own axes by default, rotating the offset
		/// by the transform's rotation first. The two differ once this transform or its parent is
		/// rotated.
		/// </summary>
		public void Translate(Vector3 translation)
		{
			_localPosition += translation;
		}

		public void Rotate(Vector3 eulerAngles)
		{
			_localRotation = _localRotation * Quaternion.Euler(eulerAngles);
		}

		// around axis (in local space) by angle degrees
		public void Rotate(Vector3 axis, float angle)
		{
			_localRotation = _localRotation * Quaternion.AngleAxis(angle, axis);
		}

		// around axis (in local space) by angle radians
		public void RotateAroundLocal(Vector3 axis, float angle)
		{
			Rotate(axis, angle * Mathf.Rad2Deg);
		}

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 dir = worldPosition - position;
			if (dir.sqrMagnitude > 0f)
				rotation = Quaternion.LookRotation(dir);
		}

		public void LookAt(Transform target)
		{
			LookAt(target.position);
		}

		public IEnumerator GetEnumerator()
		{
			return _children.ToArray().GetEnumerator();
		}

		internal static bool MatchesPath(Transform t, string path)
		{
			string[] parts = path.TrimStart('/').Split('/');
			for (int i = parts.Length - 1; i >= 0; i--) {
				if (ReferenceEquals(t, null) || t.name != parts[i])
					return false;
				t = t._parent;
			}
			return !path.StartsWith("/") || ReferenceEquals(t, null);
		}
	}
}
