namespace obritia.Spawn
{
	// the monsters a level spawns (TorchMobSpawner): each race is made from its prefab "Mob_<race>"
	// (GameObjectPoolManager's mob pools)
	public class TorchMobDef
	{
		/// <summary>
		/// None means no mob: a spawner set to it spawns nothing.
		/// </summary>
		public enum MobRace
		{
			None,
			Goblin,
			Orc,
		}
	}
}
