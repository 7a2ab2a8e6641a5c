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

	// a new stage starts with no dropped items
	public void Clear()
	{
		_droppedItems.Clear();
	}

	// the prefab several items share: an item's name is its prefab's name with its variant after
	// the last '_' ("Staff_03_Red" -> "Staff_03"); a name of one or two parts is the prefab's own
	public static string ExtractCommonPrefabName(string itemName)
	{
		if (string.IsNullOrEmpty(itemName))
			return string.Empty;
		string[] parts = itemName.Split('_');
		if (parts.Length <= 2)
			return itemName;
		return itemName.Substring(0, itemName.LastIndexOf('_'));
	}
}
