using System;
using System.Reflection;
using UnityEngine;

// helpers over Unity's objects
public class UnityUtil
{
	// the first child of parent with that name, searched through all its children and theirs
	// (active or not); null when there is none
	public static Transform FindChild(Transform parent, string name)
	{
		if (null == parent)
			return null;

		foreach (Transform child in parent) {
			if (child.name == name)
				return child;
		}
		foreach (Transform child in parent) {
			Transform found = FindChild(child, name);
			if (null != found)
				return found;
		}
		return null;
	}

	// a game script named by its class (one that is not in the build yet): its Instance (a static property)
	// or its live object, then its method with that many parameters; null when the script, the object or
	// the method is not there. ref parameters come back in args.
	public static object CallScript(string typeName, string method, params object[] args)
	{
		Type type = Type.GetType(typeName);
		if (null == type)
			return null;
		object target = null;
		PropertyInfo instance = type.GetProperty("Instance", BindingFlags.Public | BindingFlags.Static);
		if (null != instance)
			target = instance.GetValue(null, null);
		else if (typeof(UnityEngine.Object).IsAssignableFrom(type))
			target = UnityEngine.Object.FindObjectOfType(type);
		if (null == target || (target is UnityEngine.Object && (UnityEngine.Object)target == null))
			return null;
		return invoke(target, type, method, args);
	}

	// the method of the component named by its class on go, as CallScript
	public static object CallComponent(GameObject go, string typeName, string method, params object[] args)
	{
		if (null == go)
			return null;
		Component c = go.GetComponent(typeName);
		if (null == c)
			return null;
		return invoke(c, c.GetType(), method, args);
	}

	private static object invoke(object target, Type type, string method, object[] args)
	{
		foreach (MethodInfo m in type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)) {
			if (m.Name == method && m.GetParameters().Length == args.Length)
				return m.Invoke(target, args);
		}
		return null;
	}
}
