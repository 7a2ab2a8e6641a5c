using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// the objects of the stage by object id: the local PC, the mobs, the other players, the background objects.
// the characters put themselves in when they come into the stage and take themselves out when they go;
// in network play the ids are the server's (Network.SpawnLocalPC), offline the manager gives them.
public class ObjectManager
{
	// 오프라인에서 내 PC 의 id, 그리고 클라이언트가 주는 id 의 시작
	public const uint OFFLINE_LOCAL_PC_OBJECT_ID = 1;
	/// <summary>
	/// AddObject hands out ids from here upward when it is given 0, so client-made ids stay clear
	/// of the offline local PC id 1; 0 itself is never handed out.
	/// </summary>
	private const uint OFFLINE_OBJECT_ID_BASE = 10000;

	private static ObjectManager _instance = null;
	public static ObjectManager Instance
	{
		get {
			if (null == _instance)
				_instance = new ObjectManager();
			return _instance;
		}
	}

	private Hashtable _objectTable = new Hashtable();	// objectId(uint) -> Transform
	private Transform _localPC = null;
	private uint _localPCObjectId = OFFLINE_LOCAL_PC_OBJECT_ID;
	private uint _nextObjectId = OFFLINE_OBJECT_ID_BASE;
	private List<GameObject> _bgObjects = new List<GameObject>();

	public Transform GetLocalPC()
	{
		return _localPC;
	}

	public uint GetLocalPCObjectId()
	{
		return _localPCObjectId;
	}

	public bool IsLocalPC(uint objectId)
	{
		return null != _localPC && objectId == _localPCObjectId;
	}

	// the object of that id in the stage; null when there is none (or it is gone)
	public Transform FindObject(uint objectId)
	{
		// a missing key gives null, and so does a destroyed Unity object; both drop the entry.
		Transform t = _objectTable[objectId] as Transform;
		if (null == t) {
			_objectTable.Remove(objectId);
			return null;
		}
		return t;
	}

	// objectId -> Transform of the objects in the stage
	public Hashtable GetObjectTable()
	{
		// pruned first so every value left casts to a live Transform, as GetMobCount relies on.
		prune();
		return _objectTable;
	}

	// the mobs still alive
	public int GetMobCount()
	{
		int count = 0;
		foreach (DictionaryEntry entry in GetObjectTable()) {
			TorchMobAIController mob = ((Transform)entry.Value).GetComponent<TorchMobAIController>();
			if (null != mob && !mob.IsDeadReserved())
				count++;
		}
		return count;
	}

	// the local PC, under the id it has in the stage
	public void SetLocalPC(Transform pc, uint objectId)
	{
		// the old id goes first so a PC that changes id is not left under two keys.
		if (null != _localPC)
			_objectTable.Remove(_localPCObjectId);
		_localPC = pc;
		_localPCObjectId = objectId;
		_objectTable[objectId] = pc;
	}

	// the server gave the local PC another id (a room)
	public void ReplaceLocalPCObjectId(uint objectId)
	{
		_objectTable.Remove(_localPCObjectId);
		_localPCObjectId = objectId;
		if (null != _localPC) {
			_objectTable[objectId] = _localPC;
			TorchCharacterController controller = _localPC.GetComponent<TorchCharacterController>();
			if (null != controller)
				controller.SetObjectId(objectId);
		}
	}

	// the local PC, known under oldObjectId, takes objectId (the id the room gave it)
	public void ReplaceLocalPCObjectId(uint oldObjectId, uint objectId)
	{
		if (oldObjectId == _localPCObjectId)
			ReplaceLocalPCObjectId(objectId);
	}

	// an object comes into the stage under objectId (0: a new id); gives the id
	public uint AddObject(Transform obj, uint objectId)
	{
		// post-increment: the first call gives 10000, the next 10001.
		if (0 == objectId)
			objectId = _nextObjectId++;
		_objectTable[objectId] = obj;
		return objectId;
	}

	public void RemoveObject(uint objectId)
	{
		_objectTable.Remove(objectId);
		// the id stays as it is but _localPC is cleared, so IsLocalPC turns false for every id.
		if (objectId == _localPCObjectId)
			_localPC = null;
	}

	// 배경 오브젝트 (부서지는 것들): 오프라인에서는 클라이언트가, 네트워크 플레이에서는 서버가 가진다
	public void AddBgObject(GameObject bgObject)
	{
		_bgObjects.Add(bgObject);
	}

	// the client's background objects go (in network play the server spawns its own)
	public void ClearBgObjects()
	{
		foreach (GameObject bgObject in _bgObjects) {
			if (null == bgObject)
				continue;
			BgBreakableBehaviour breakable = bgObject.GetComponent<BgBreakableBehaviour>();
			// the breakable's id leaves the table before the object is destroyed.
			if (null != breakable)
				RemoveObject(breakable.GetObjectId());
			Object.Destroy(bgObject);
		}
		_bgObjects.Clear();
	}

	public void HideBgObject(GameObject bgObject)
	{
		bgObject.SetActiveRecursively(false);
	}

	private void prune()
	{
		// the keys are gathered first and removed afterwards, because removing from a Hashtable
		// while enumerating it throws.
		List<object> gone = new List<object>();
		foreach (DictionaryEntry entry in _objectTable) {
			if (null == (entry.Value as Transform))
				gone.Add(entry.Key);
		}
		foreach (object key in gone)
			_objectTable.Remove(key);
	}
}
