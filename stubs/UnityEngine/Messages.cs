// Stand-in for the Unity engine's message calls: Awake/Start/Update... and SendMessage reach a
// MonoBehaviour's method of that name by reflection, whatever its visibility, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace StandIn
{
	internal static class Messages
	{
		private const BindingFlags ANY = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		private static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo[]> _cache = new Dictionary<KeyValuePair<Type, string>, MethodInfo[]>();

		private static MethodInfo[] methods(Type type, string name)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
			MethodInfo[] found;
			if (_cache.TryGetValue(key, out found))
				return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(ANY)) {
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition && !list.Exists(o => o.GetBaseDefinition() == m.GetBaseDefinition()))
						list.Add(m);
				}
			}
			found = list.ToArray();
			_cache[key] = found;
			return found;
		}

		private static MethodInfo pick(Type type, string name, bool withValue)
		{
			MethodInfo[] found = methods(type, name);
			MethodInfo best = null;
			foreach (MethodInfo m in found) {
				if ((m.GetParameters().Length == 1) == withValue)
					return m;
				if (best == null)
					best = m;
			}
			return best;
		}

		// calls the method; a method that gives an IEnumerator runs as a coroutine when started by a message
		internal static object Call(MonoBehaviour target, string name, object value)
		{
			MethodInfo m = pick(target.GetType(), name, value != null);
			if (m == null)
				return null;
			return invoke(target, m, value);
		}

		private static object invoke(MonoBehaviour target, MethodInfo m, object value)
		{
			object[] args = null;
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == 1) {
				object arg = value;
				if (arg == null && ps[0].HasDefaultValue)
					arg = ps[0].DefaultValue;
				else if (arg == null && ps[0].ParameterType.IsValueType)
					arg = Activator.CreateInstance(ps[0].ParameterType);
				args = new object[] { arg };
			}
			try {
				return m.Invoke(m.IsStatic ? null : target, args);
			}
			catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			}
			catch (ArgumentException e) {
				Debug.LogException(e);
			}
			return null;
		}

		// Unity's message to one GameObject: every MonoBehaviour on it that has the method
		internal static bool Send(GameObject go, string name, object value)
		{
			if (!go.activeInHierarchy)
				return false;
			bool received = false;
			foreach (Component c in go._components.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (ReferenceEquals(mb, null) || mb._destroyed)
					continue;
				MethodInfo m = pick(mb.GetType(), name, value != null);
				if (m == null)
					continue;
				received = true;
				IEnumerator routine = invoke(mb, m, value) as IEnumerator;
				if (routine != null)
					mb.StartCoroutine(routine);
			}
			return received;
		}

		// an engine callback (Awake, Start, Update...)
		internal static void Callback(MonoBehaviour target, string name)
		{
			MethodInfo m = pick(target.GetType(), name, false);
			if (m == null || m.GetParameters().Length != 0)
				return;
			IEnumerator routine = invoke(target, m, null) as IEnumerator;
			if (routine != null)
				target.StartCoroutine(routine);
		}
	}
}
