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
}
