using UnityEngine;
using System.Collections.Generic;
using obritia.Spawn;

// the stage's pools of objects made ahead: the drop items by item type (their prefab DropItem_<type>), the mobs
// by race (their prefab Mob_<race>)
public class GameObjectPoolManager
{
	/// <summary>
	/// made on first use and never cleared here, so its pools outlive a scene; copies destroyed
	/// with a scene leave their pool at its next Spawn
	/// </summary>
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
	private Dictionary<TorchMobDef.MobRace, GameObjectPool> _mobPools = new Dictionary<TorchMobDef.MobRace, GameObjectPool>();

	public GameObjectPool CreateDropItemPool(TorchItemDef.ItemType itemType, uint count)
	{
		// the enum's name picks the prefab, e.g. ItemType.Gold loads "DropItem_Gold"
		string prefabName = "DropItem_" + itemType.ToString();
		GameObject prefab = Resources.Load(prefabName) as GameObject;
		// on a failed load nothing is registered, and a pool made earlier for that type stays
		if (null == prefab) {
			TorchLogger.LogError("[GameObjectPoolManager] cannot load " + prefabName);
			return null;
		}
		GameObjectPool pool = new GameObjectPool(prefab, count);
		// a second pool for the same type replaces the first; the first one's copies stay in the
		// scene but are no longer handed out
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

	public GameObjectPool CreateMobPool(TorchMobDef.MobRace mobRace, uint count)
	{
		string prefabName = "Mob_" + mobRace.ToString();
		GameObject prefab = Resources.Load(prefabName) as GameObject;
		if (null == prefab) {
			TorchLogger.LogError("[GameObjectPoolManager] cannot load " + prefabName);
			return null;
		}
		GameObjectPool pool = new GameObjectPool(prefab, count);
		_mobPools[mobRace] = pool;
		return pool;
	}

	// null when there is no pool for that race
	public GameObjectPool GetMobPool(TorchMobDef.MobRace mobRace)
	{
		GameObjectPool pool;
		_mobPools.TryGetValue(mobRace, out pool);
		return pool;
	}
}
