using System;
using System.Collections;
using UnityEngine;
using obritia.Spawn;
using Network = obritia.Game.Network;

namespace obritia.Level
{
	// a level of the level scene: a child of LevelRoot named by its index (JDConfig._levelIndex), enabled by
	// ProtoLevelSceneHandler when it is the one chosen. Its spawn areas (the objects of its triggers) wait hidden.
	// Offline its trigger queues run side by side: a queue's triggers fire one after another, each when the mobs of
	// the one before are all dead; a trigger shows its objects, whose TorchMobSpawners spawn their mobs. The level
	// is itself the stage trigger that fires when every queue is through (its game end: the stage is cleared). A mob
	// that dies drops the items of its drop group, which the local PC picks up a moment later (TorchItemManager).
	// In network play the server has the mobs.
	public class TorchLevelConfig : TorchTrigger
	{
		private const float PICK_UP_DELAY = 1.0f;		// 떨어진 아이템을 줍기까지

		[Serializable]
		public class TorchLevelTrigger
		{
			public Transform[] _triggerObjs = new Transform[0];
		}

		[Serializable]
		public class TorchLevelTriggerQueue
		{
			public TorchLevelTrigger[] _triggers = new TorchLevelTrigger[0];
		}

		public TorchLevelTriggerQueue[] _triggerQueueList = new TorchLevelTriggerQueue[0];
		public TorchItemDef.ItemDropGroup[] _listItemDropGroups = new TorchItemDef.ItemDropGroup[0];
		public uint _clearExp = 0;					// 클리어하면 얻는 경험치

		private int[] _currTriggers;				// 큐마다 지금의 트리거
		private int[] _firedTriggers;				// 큐마다 마지막으로 불린 트리거

		void Awake()
		{
			// Every queue's spawn areas are hidden at the start. Their spawners only spawn when
			// shown (OnEnable), so no mob appears before its trigger's turn.
			int queueCount = (null == _triggerQueueList) ? 0 : _triggerQueueList.Length;
			_currTriggers = new int[queueCount];
			_firedTriggers = new int[queueCount];
			for (int q = 0; q < queueCount; ++q) {
				// -1 means no trigger of the queue has been shown yet, so the first Update shows
				// trigger 0.
				_firedTriggers[q] = -1;
				foreach (TorchLevelTrigger trigger in triggersOf(q))
					showTriggerObjs(trigger, false);
			}
		}

		void Update()
		{
			// Runs offline only, stops after the stage trigger has fired once, and waits for the
			// previous trigger and while the game has not ended.
			if (_triggered || !Network.Instance._offlineMode || !isPrevTriggered() || isGameEnded())
				return;

			bool hasTrigger = false;
			bool allThrough = true;
			for (int q = 0; q < _currTriggers.Length; ++q) {
				TorchLevelTrigger[] triggers = triggersOf(q);
				hasTrigger = hasTrigger || triggers.Length > 0;
				// Can pass several triggers in one frame. A shown trigger whose spawners spawn
				// nothing, or that has no objects, is cleared at once, and the next one is shown
				// in the same frame.
				while (_currTriggers[q] < triggers.Length) {
					TorchLevelTrigger trigger = triggers[_currTriggers[q]];
					// Each frame revisits the current trigger. The fired index keeps it from being
					// shown again.
					if (_firedTriggers[q] < _currTriggers[q]) {
						_firedTriggers[q] = _currTriggers[q];
						showTriggerObjs(trigger, true);
					}
					if (!isCleared(trigger))
						break;
					_currTriggers[q]++;
				}
				if (_currTriggers[q] < triggers.Length)
					allThrough = false;
			}

			// A level with no triggers in any queue never fires its stage trigger here.
			if (!hasTrigger || !allThrough)
				return;
			_triggered = true;
			triggerActions();
		}

		// the items of the drop group that fall (each by its chance) at position; the local PC picks them up
		public void DropItems(int dropGroupIndex, Vector3 position)
		{
			// An index out of range, including the spawner default of -1, drops nothing.
			if (null == _listItemDropGroups || dropGroupIndex < 0 || dropGroupIndex >= _listItemDropGroups.Length)
				return;
			TorchItemDef.ItemDropGroup dropGroup = _listItemDropGroups[dropGroupIndex];
			if (null == dropGroup || null == dropGroup._listItemDrops)
				return;

			foreach (TorchItemDef.ItemDropContext dropContext in dropGroup._listItemDrops) {
				// Range(0, 100) on ints gives 0 to 99. A probability of 30 drops 30 times in 100;
				// 0 never drops, and 100 or more always drops.
				if (null == dropContext || UnityEngine.Random.Range(0, 100) >= dropContext.probability)
					continue;

				uint dropId = TorchItemManager.Instance.AddDroppedItem(dropContext.itemType);
				GameObjectPool pool = GameObjectPoolManager.Instance.GetItemPool(dropContext.itemType);
				if (null == pool)
					pool = GameObjectPoolManager.Instance.CreateDropItemPool(dropContext.itemType, 1);
				GameObject dropObj = (null == pool) ? null : pool.Spawn(position, Quaternion.identity);
				// The item is still counted for pickup when no object could be shown.
				StartCoroutine(Process_PickUp(dropId, dropContext.stackCount, dropObj));
			}
		}

		IEnumerator Process_PickUp(uint dropId, uint stackCount, GameObject dropObj)
		{
			// The pickup happens after the delay wherever the PC is; distance is never checked.
			yield return new WaitForSeconds(PICK_UP_DELAY);
			TorchItemManager.Instance.PickUpItem(dropId, stackCount);
			if (null != dropObj)
				dropObj.SetActiveRecursively(false);		// 풀로 돌아간다
		}

		private TorchLevelTrigger[] triggersOf(int queueIndex)
		{
			TorchLevelTriggerQueue queue = _triggerQueueList[queueIndex];
			if (null == queue || null == queue._triggers)
				return new TorchLevelTrigger[0];
			return queue._triggers;
		}

		private static void showTriggerObjs(TorchLevelTrigger trigger, bool isShow)
		{
			if (null == trigger || null == trigger._triggerObjs)
				return;
			foreach (Transform obj in trigger._triggerObjs) {
				if (null != obj)
					obj.gameObject.SetActiveRecursively(isShow);
			}
		}

		// the mobs of the trigger's spawn areas are all dead or gone
		private static bool isCleared(TorchLevelTrigger trigger)
		{
			if (null == trigger || null == trigger._triggerObjs)
				return true;
			foreach (Transform obj in trigger._triggerObjs) {
				if (null == obj)
					continue;
				// Inactive children are included. A spawner that has never been enabled has not
				// spawned and keeps its trigger uncleared.
				foreach (TorchMobSpawner spawner in obj.GetComponentsInChildren<TorchMobSpawner>(true)) {
					if (!spawner.IsCleared())
						return false;
				}
			}
			return true;
		}

		private static bool isGameEnded()
		{
			Transform pc = ObjectManager.Instance.GetLocalPC();
			TorchPCLocalController pcController = (null == pc) ? null : pc.GetComponent<TorchPCLocalController>();
			// A missing local PC or controller counts as ended, so no trigger advances.
			return null == pcController || pcController._gameResult.isGameEnd;
		}
	}
}
