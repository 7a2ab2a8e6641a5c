using System;
using System.Collections.Generic;
using UnityEngine;
using obritia.Level;

namespace obritia.Spawn
{
	// a spawner in a level's spawn area (a child of a TorchLevelTrigger's object): when its area is shown it spawns
	// _mobCount mobs of _mobRace from the mob pool, side by side where it stands, facing its way. A mob of it that
	// dies drops the level's drop group _dropGroupIndex (TorchLevelConfig.DropItems). It is cleared when its mobs
	// are all dead or gone.
	public class TorchMobSpawner : MonoBehaviour
	{
		private const float MOB_SPACING = 1.5f;		// 여러 마리는 옆으로 나란히

		[Serializable]
		public class SpawnContext
		{
			public TorchMobDef.MobRace _mobRace = TorchMobDef.MobRace.None;
			public int _mobCount = 1;
			public int _dropGroupIndex = -1;		// TorchLevelConfig._listItemDropGroups 의 번호 (-1: 떨구지 않는다)
		}

		public SpawnContext _spawnContext = new SpawnContext();

		private List<TorchCharacterController> _mobs = new List<TorchCharacterController>();
		private bool _spawned = false;

		void OnEnable()
		{
			// Spawns only on the first enable; hiding and showing the area again does not respawn.
			if (_spawned)
				return;
			// Set before the checks, so a spawner with no mobs or no pool still counts as spawned.
			// With its list empty, it is cleared at once.
			_spawned = true;

			if (0 >= _spawnContext._mobCount || TorchMobDef.MobRace.None == _spawnContext._mobRace)
				return;

			GameObjectPool pool = GameObjectPoolManager.Instance.GetMobPool(_spawnContext._mobRace);
			if (null == pool)
				pool = GameObjectPoolManager.Instance.CreateMobPool(_spawnContext._mobRace, (uint)_spawnContext._mobCount);
			if (null == pool)
				return;

			for (int i = 0; i < _spawnContext._mobCount; ++i) {
				// The mobs form a line centred on the spawner along its right. A count of 3 gives
				// offsets -1.5, 0 and 1.5; a count of 2 gives -0.75 and 0.75.
				Vector3 pos = transform.position + transform.right * (MOB_SPACING * (i - (_spawnContext._mobCount - 1) * 0.5f));
				GameObject mob = pool.Spawn(pos, transform.rotation);
				TorchCharacterController controller = mob.GetComponent<TorchCharacterController>();
				// A spawned object without a controller is not tracked, so it never holds the
				// trigger back.
				if (null == controller)
					continue;
				controller.SetOnDestroy(onMobDestroyed);
				_mobs.Add(controller);
			}
		}

		// it has spawned, and its mobs are all dead or gone
		public bool IsCleared()
		{
			if (!_spawned)
				return false;
			foreach (TorchCharacterController mob in _mobs) {
				// Destroyed mobs compare equal to null under Unity's rules, so they count as gone,
				// the same as mobs marked dead.
				if (null != mob && !mob.IsDeadReserved())
					return false;
			}
			return true;
		}

		// a mob of it died: it drops its items where it fell
		void onMobDestroyed(Transform mob)
		{
			TorchLevelConfig level = levelConfig();
			if (null != level)
				level.DropItems(_spawnContext._dropGroupIndex, mob.position);
		}

		private TorchLevelConfig levelConfig()
		{
			// Starts at the parent and goes up, so the nearest TorchLevelConfig above wins. With
			// none, nothing drops.
			for (Transform t = transform.parent; null != t; t = t.parent) {
				TorchLevelConfig level = t.GetComponent<TorchLevelConfig>();
				if (null != level)
					return level;
			}
			return null;
		}
	}
}
