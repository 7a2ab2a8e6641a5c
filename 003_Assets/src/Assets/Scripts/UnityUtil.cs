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

	// the method (with that many parameters) of the component named by its class on go (a script that is
	// not in the build yet); null when the component or the method is not there
	public static object CallComponent(GameObject go, string typeName, string method, params object[] args)
	{
		if (null == go)
			return null;
		Component c = go.GetComponent(typeName);
		if (null == c)
			return null;
		foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)) {
			if (m.Name == method && m.GetParameters().Length == args.Length)
				return m.Invoke(c, args);
		}
		return null;
	}
}
