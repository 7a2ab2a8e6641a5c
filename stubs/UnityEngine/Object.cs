// Stand-in for the Unity engine (UnityEngine.Object): the base of every engine object,
// Unity's null test for destroyed objects, Instantiate, Destroy, FindObjectOfType, DontDestroyOnLoad.
using System;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
	public class Object
	{
		private static int _nextInstanceId = 1;

		private string _name = string.Empty;
		private readonly int _instanceId = _nextInstanceId++;
		internal bool _destroyed;

		public virtual string name
		{
			get { return _name; }
			set { _name = value; }
		}

		public int GetInstanceID()
		{
			return _instanceId;
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}

		public override bool Equals(object other)
		{
			Object o = other as Object;
			if (ReferenceEquals(other, null) == false && ReferenceEquals(o, null))
				return false;
			return this == o;
		}

		public override int GetHashCode()
		{
			return _instanceId;
		}

		// Unity: a destroyed object compares equal to null
		private static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o._destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = IsNull(a);
			bool bNull = IsNull(b);
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public static Object Instantiate(Object original)
		{
			return Cloner.Instantiate(original);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object clone = Cloner.Instantiate(original, position, rotation);
			return clone;
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj))
				return;
			Engine.QueueDestroy(obj, Time.time + t);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (IsNull(obj))
				return;
			Engine.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			if (IsNull(target))
				return;
			GameObject go = target as GameObject;
			if (ReferenceEquals(go, null) && target is Component)
				go = ((Component)target).gameObject;
			if (!ReferenceEquals(go, null))
				go.transform.root.gameObject._dontDestroyOnLoad = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] found = FindObjectsOfType(type, true);
			return found.Length > 0 ? found[0] : null;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			return FindObjectsOfType(type, false);
		}

		private static Object[] FindObjectsOfType(Type type, bool firstOnly)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.LiveObjects()) {
				if (!go.activeInHierarchy)
					continue;
				// For typeof(Object) or typeof(GameObject), this stub gives only the active scene
				// GameObjects and none of their components. Unity's
				// FindObjectsOfType(typeof(Object)) also returns components and other loaded
				// objects such as materials.
				if (type.IsAssignableFrom(typeof(GameObject))) {
					found.Add(go);
				}
				else {
					foreach (Component c in go._components) {
						if (type.IsInstanceOfType(c))
							found.Add(c);
					}
				}
				if (firstOnly && found.Count > 0)
					break;
			}
			return found.ToArray();
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}
}
