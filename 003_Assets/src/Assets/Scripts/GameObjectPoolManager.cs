using UnityEngine;
using System.Collections.Generic;

// the stage's pools of objects made ahead: the drop items by item type (their prefab DropItem_<type>)
public class GameObjectPoolManager
{
	private static GameObjectPoolManager _instance = null;
	public static GameObjectPoolManager Instance
	{
		get {
			if (null == _instance)
				_instance = new GameObjectPoolManager();
			return _instance;
		}
	}

	private Dictionary<TorchItemDef.ItemType, GameObjectPool> _itemPools = new Dictionary<TorchItemDef.ItemType, GameObjectPool>();

	public GameObjectPool CreateDropItemPool(TorchItemDef.ItemType itemType, uint count)
	{
		string prefabName = "DropItem_" + itemType.ToString();
		GameObject prefab = Resources.Load(prefabName) as GameObject;
		if (null == prefab) {
			TorchLogger.LogError("[GameObjectPoolManager] cannot load " + prefabName);
			return null;
		}
		GameObjectPool pool = new GameObjectPool(prefab, count);
		_itemPools[itemType] = pool;
		return pool;
	}

	// null when there is no pool for that type
	public GameObjectPool GetItemPool(TorchItemDef.ItemType itemType)
	{
		GameObjectPool pool;
		_itemPools.TryGetValue(itemType, out pool);
		return pool;
	}
}
