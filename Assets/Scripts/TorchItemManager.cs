using System.Collections.Generic;

// the items shown in a stage (drops and equipment): the item prefabs by name
public class TorchItemManager
{
	private static TorchItemManager _instance = null;
	public static TorchItemManager Instance
	{
		get {
			if (null == _instance)
				_instance = new TorchItemManager();
			return _instance;
		}
	}

	// the items dropped in the stage, by their drop id
	private Dictionary<uint, TorchItemDef.ItemType> _droppedItems = new Dictionary<uint, TorchItemDef.ItemType>();
	/// <summary>
	/// Ids start at 1 and only grow. Clear does not reset them, so a pickup queued before a Clear
	/// cannot match a drop made after it.
	/// </summary>
	private uint _nextDropId = 1;
	// what the local PC has picked up in the stage, a stack for each item type
	private List<obritia.Game.JDSaveData_v1.PerItemInfo> _pickedUpItems = new List<obritia.Game.JDSaveData_v1.PerItemInfo>();

	// a new stage starts with no dropped items
	public void Clear()
	{
		_droppedItems.Clear();
		_pickedUpItems.Clear();
	}

	// an item falls in the stage; gives its drop id
	public uint AddDroppedItem(TorchItemDef.ItemType itemType)
	{
		uint dropId = _nextDropId++;
		_droppedItems[dropId] = itemType;
		return dropId;
	}

	// the local PC picks up the dropped item, stackCount of it (nothing when it is no longer there)
	public void PickUpItem(uint dropId, uint stackCount)
	{
		TorchItemDef.ItemType itemType;
		if (!_droppedItems.TryGetValue(dropId, out itemType))
			return;
		// The drop is removed before stacking, so a second pickup of the same drop id adds
		// nothing.
		_droppedItems.Remove(dropId);

		// There is one stack per item type; pickups of the same type add to its stackCount.
		obritia.Game.JDSaveData_v1.PerItemInfo stack = _pickedUpItems.Find(i => i.itemType == (uint)itemType);
		if (null == stack) {
			stack = new obritia.Game.JDSaveData_v1.PerItemInfo();
			stack.itemType = (uint)itemType;
			_pickedUpItems.Add(stack);
		}
		stack.stackCount += stackCount;
	}

	// what the local PC has picked up in the stage (the stage's result grants it)
	public List<obritia.Game.JDSaveData_v1.PerItemInfo> GetPickedUpItems()
	{
		// This is the live list, not a copy. A later Clear empties what the caller holds.
		return _pickedUpItems;
	}

	// the prefab several items share: an item's name is its prefab's name with its variant after
	// the last '_' ("Staff_03_Red" -> "Staff_03"); a name of one or two parts is the prefab's own
	public static string ExtractCommonPrefabName(string itemName)
	{
		if (string.IsNullOrEmpty(itemName))
			return string.Empty;
		string[] parts = itemName.Split('_');
		// "Staff" and "Staff_03" stay as they are. "Staff_03_Red_2" gives "Staff_03_Red", since
		// only the last part is cut. Null or empty gives an empty string.
		if (parts.Length <= 2)
			return itemName;
		return itemName.Substring(0, itemName.LastIndexOf('_'));
	}
}
