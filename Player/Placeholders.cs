// Blank placeholders for serialized fields. In Unity a scene or prefab fills a MonoBehaviour's
// public fields; here, when a scene or prefab is built from the tables, every public field of a
// UnityEngine.Object type that is still null gets a blank: a child GameObject named after the
// field carrying the component the field's type asks for (an asset type gets a blank asset).
// [Serializable] class fields are made and filled the same way; arrays are left empty.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace TorchPlayer
{
	public static class Placeholders
	{
		// how deep placeholders may carry placeholders of their own
		private const int MAX_DEPTH = 2;

		public static void Fill(IList<GameObject> built)
		{
			Queue<KeyValuePair<GameObject, int>> todo = new Queue<KeyValuePair<GameObject, int>>();
			foreach (GameObject go in built)
				todo.Enqueue(new KeyValuePair<GameObject, int>(go, 0));
			while (todo.Count > 0) {
				KeyValuePair<GameObject, int> next = todo.Dequeue();
				foreach (MonoBehaviour mb in next.Key.GetComponents<MonoBehaviour>()) {
					// the stand-ins' own fields (EZ GUI's and the engine's) are not the game's to fill
					if (mb.GetType().Assembly == typeof(GameObject).Assembly)
						continue;
					fillFields(mb, next.Key.transform, next.Value, todo, 0);
				}
			}
		}

		private static void fillFields(object target, Transform owner, int depth, Queue<KeyValuePair<GameObject, int>> todo, int nesting)
		{
			foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
				if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsDefined(typeof(HideInInspector), true))
					continue;
				Type t = f.FieldType;
				object value = f.GetValue(target);
				if (typeof(UnityEngine.Object).IsAssignableFrom(t)) {
					if ((UnityEngine.Object)value == null && depth < MAX_DEPTH) {
						UnityEngine.Object blank = makeBlank(t, f.Name, owner, depth, todo);
						if (blank != null)
							f.SetValue(target, blank);
					}
				}
				else if (t.IsArray) {
					if (value == null)
						f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
				}
				else if (t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !t.Namespace.StartsWithSafe("System") && nesting < 7) {
					if (value == null) {
						value = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
							? Activator.CreateInstance(t, true)
							: System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);	// as Unity, when it has no parameterless constructor
						f.SetValue(target, value);
					}
					fillFields(value, owner, depth, todo, nesting + 1);
				}
			}
		}

		private static UnityEngine.Object makeBlank(Type t, string name, Transform owner, int depth, Queue<KeyValuePair<GameObject, int>> todo)
		{
			if (t.IsAbstract || t == typeof(UnityEngine.Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour))
				return null;
			if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t)) {
				GameObject go = new GameObject(name);
				go.transform.parent = owner;
				todo.Enqueue(new KeyValuePair<GameObject, int>(go, depth + 1));
				if (t == typeof(GameObject))
					return go;
				if (t == typeof(Transform))
					return go.transform;
				return go.AddComponent(t);
			}
			UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(t, true);
			asset.name = name;
			return asset;
		}

		private static bool StartsWithSafe(this string ns, string prefix)
		{
			return ns != null && ns.StartsWith(prefix);
		}
	}
}
