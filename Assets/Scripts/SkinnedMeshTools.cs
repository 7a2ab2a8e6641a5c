using UnityEngine;

// tools for the character's skinned meshes (equipment parts and weapons put on a skeleton)
public class SkinnedMeshTools
{
	// a copy of the boned mesh under parent, its bones the bones of the same names under rootBone
	// (its own bone where the skeleton has none of that name)
	public static GameObject ProcessBonedObject(SkinnedMeshRenderer bonedMesh, Transform parent, Transform rootBone)
	{
		GameObject obj = new GameObject(bonedMesh.name);
		// the copy sits at the parent's origin with no rotation or scale of its own, so only the
		// bones place it
		obj.transform.parent = parent;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localRotation = Quaternion.identity;
		obj.transform.localScale = Vector3.one;

		SkinnedMeshRenderer mesh = obj.AddComponent<SkinnedMeshRenderer>();
		mesh.sharedMaterial = bonedMesh.sharedMaterial;

		// one entry per source bone, in the same order, since the mesh's bone weights index this
		// array by position
		Transform[] bones = new Transform[bonedMesh.bones.Length];
		for (int i = 0; i < bones.Length; ++i) {
			Transform bone = bonedMesh.bones[i];
			// a null bone stays null; a bone with no namesake under rootBone keeps the source's
			// own transform
			Transform found = (null == bone) ? null : findBone(rootBone, bone.name);
			bones[i] = (null != found) ? found : bone;
		}
		mesh.bones = bones;
		mesh.rootBone = rootBone;
		return obj;
	}

	private static Transform findBone(Transform root, string name)
	{
		if (null == root)
			return null;
		// the root itself may be the bone sought, so it is tested before UnityUtil.FindChild
		if (root.name == name)
			return root;
		return UnityUtil.FindChild(root, name);
	}
}
