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

		// a direct child is taken before any deeper one with the same name; after that the search
		// goes depth first, in child order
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
}
