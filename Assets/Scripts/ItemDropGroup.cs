using System;

namespace TorchItemDef
{
	// what a mob of a level drops when it dies: each item of the group by its own chance
	[Serializable]
	public class ItemDropGroup
	{
		/// <summary>
		/// Empty rather than null by default, so a group without drops can be looped over.
		/// </summary>
		public ItemDropContext[] _listItemDrops = new ItemDropContext[0];
	}
}
