using UnityEngine;
using System.Collections.Generic;

// copies of one prefab made ahead (a drop item, a mob), kept hidden until the stage uses them
public class GameObjectPool
{
	private GameObject _prefab;
	private List<GameObject> _objects = new List<GameObject>();

	public GameObjectPool(GameObject prefab, uint count)
	{
		_prefab = prefab;
		for (uint i = 0; i < count; ++i) {
			GameObject obj = Object.Instantiate(_prefab) as GameObject;
			obj.SetActiveRecursively(false);
			_objects.Add(obj);
		}
	}

	// a hidden copy (a new one when all are in use) shown at that place; it comes back to the pool when it is
	// hidden again (a copy that is destroyed leaves the pool)
	public GameObject Spawn(Vector3 position, Quaternion rotation)
	{
		// a destroyed copy compares equal to null; it is dropped before the search, where reading
		// its active flag would throw
		_objects.RemoveAll(o => null == o);
		GameObject obj = _objects.Find(o => !o.active);
		if (null == obj) {
			obj = Object.Instantiate(_prefab) as GameObject;
			obj.SetActiveRecursively(false);
			_objects.Add(obj);
		}
		// Instantiate names a copy after the prefab with a clone suffix; each spawn puts the
		// prefab's own name back
		obj.name = _prefab.name;
		obj.transform.position = position;
		obj.transform.rotation = rotation;
		obj.SetActiveRecursively(true);
		return obj;
	}
}
