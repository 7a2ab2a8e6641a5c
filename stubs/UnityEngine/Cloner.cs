// Stand-in for the Unity engine's Object.Instantiate: copies a GameObject with its children,
// components and their serialized field values (public or [SerializeField]; [Serializable] classes,
// arrays and lists deep), references into the copied hierarchy pointing at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace StandIn
{
	internal static class Cloner
	{
		private const int MAX_DEPTH = 7;

		internal static UnityEngine.Object Instantiate(UnityEngine.Object original)
		{
			return instantiate(original, false, Vector3.zero, Quaternion.identity);
		}

		internal static UnityEngine.Object Instantiate(UnityEngine.Object original, Vector3 position, Quaternion rotation)
		{
			return instantiate(original, true, position, rotation);
		}

		private static UnityEngine.Object instantiate(UnityEngine.Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject;
			if (ReferenceEquals(src, null) && original is Component)
				src = ((Component)original).gameObject;

			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			if (ReferenceEquals(src, null)) {
				UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(original.GetType(), true);
				// Unlike Unity, whose copy of an asset holds its own copy of the serialized data,
				// this stub shares every writable field with the original: lists, arrays and
				// objects are the same references. Readonly fields are skipped, so they keep
				// whatever the new instance's constructor gave them.
				copyFields(original, asset, original.GetType(), map, 0, true);
				asset.name = original.name + "(Clone)";
				return asset;
			}

			Engine.BeginBatch();
			try {
				GameObject clone = cloneTree(src, null, map);
				clone.name = src.name + "(Clone)";
				foreach (KeyValuePair<object, object> pair in map) {
					if (pair.Key is Component && !(pair.Key is Transform))
						copyFields(pair.Key, pair.Value, pair.Key.GetType(), map, 0, false);
				}
				if (place) {
					clone.transform.position = position;
					clone.transform.rotation = rotation;
				}
				return (UnityEngine.Object)map[original];
			}
			finally {
				Engine.EndBatch();
			}
		}

		private static GameObject cloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			GameObject dst = new GameObject(src.name);
			map[src] = dst;
			map[src.transform] = dst.transform;
			dst._activeSelf = src._activeSelf;
			dst.layer = src.layer;
			dst.tag = src.tag;
			if (!ReferenceEquals(parent, null)) {
				dst.transform._parent = parent;
				parent._children.Add(dst.transform);
			}
			dst.transform.localPosition = src.transform.localPosition;
			dst.transform.localRotation = src.transform.localRotation;
			dst.transform.localScale = src.transform.localScale;
			foreach (Component c in src._components) {
				if (c is Transform)
					continue;
				Component copy = dst.AddComponent(c.GetType());
				if (c is Behaviour)
					((Behaviour)copy).enabled = ((Behaviour)c).enabled;
				map[c] = copy;
			}
			foreach (Transform child in src.transform._children)
				cloneTree(child.gameObject, dst.transform, map);
			return dst;
		}

		private static bool stopsCopy(Type t)
		{
			return t == null || t == typeof(object) || t == typeof(UnityEngine.Object) || t == typeof(Component)
				|| t == typeof(Behaviour) || t == typeof(MonoBehaviour);
		}

		private static void copyFields(object src, object dst, Type type, Dictionary<object, object> map, int depth, bool all)
		{
			for (Type t = type; !stopsCopy(t); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly || f.IsLiteral)
						continue;
					if (all)
						f.SetValue(dst, f.GetValue(src));
					else if (IsSerialized(f))
						f.SetValue(dst, copyValue(f.GetValue(src), map, depth));
				}
			}
		}

		// what Unity keeps in a scene or prefab: public or [SerializeField] fields of serializable types
		internal static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
				return false;
			if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))
				return false;
			return IsSerializable(f.FieldType, true);
		}

		internal static bool IsSerializable(Type t, bool allowCollection)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(UnityEngine.Object).IsAssignableFrom(t))
				return true;
			if (t.IsArray)
				return allowCollection && t.GetArrayRank() == 1 && IsSerializable(t.GetElementType(), false);
			if (t.IsGenericType)
				return allowCollection && t.GetGenericTypeDefinition() == typeof(List<>) && IsSerializable(t.GetGenericArguments()[0], false);
			if (t.IsValueType)
				return t.Namespace == "UnityEngine" || t.IsDefined(typeof(SerializableAttribute), false);
			return t.IsClass && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t)
				&& t.IsDefined(typeof(SerializableAttribute), false) && (t.Namespace == null || !t.Namespace.StartsWith("System"));
		}

		// as Unity makes a serialized class: by its parameterless constructor, or without one when it has none
		internal static object NewInstance(Type t)
		{
			if (t.IsValueType || null != t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null))
				return Activator.CreateInstance(t, true);
			return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
		}

		private static object copyValue(object value, Dictionary<object, object> map, int depth)
		{
			// A null field stays null in the copy. Unity's serializer does not keep null for a
			// field of a [Serializable] class: the copy gets a new, default instance there
			// instead.
			if (value == null)
				return null;
			object mapped;
			if (value is UnityEngine.Object)
				return map.TryGetValue(value, out mapped) ? mapped : value;
			Type t = value.GetType();
			if (t.IsArray) {
				Array src = (Array)value;
				Array dst = Array.CreateInstance(t.GetElementType(), src.Length);
				for (int i = 0; i < src.Length; i++)
					dst.SetValue(copyValue(src.GetValue(i), map, depth), i);
				return dst;
			}
			if (value is IList && t.IsGenericType) {
				IList dst = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value)
					dst.Add(copyValue(item, map, depth));
				return dst;
			}
			if (t.IsClass && t != typeof(string)) {
				if (depth >= MAX_DEPTH)
					return null;
				object dst = NewInstance(t);
				copyFields(value, dst, t, map, depth + 1, false);
				return dst;
			}
			return value;
		}
	}
}
