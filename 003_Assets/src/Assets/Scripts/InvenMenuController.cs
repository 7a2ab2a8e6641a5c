using UnityEngine;
using TorchItemDef;

// the inventory menu: makes the items' icons and shows an item's detail
public class InvenMenuController : MonoBehaviour
{
	private const float ITEM_ICON_SIZE = 100.0f;		// an icon's size at scale 1

	private static InvenMenuController _instance = null;

	public static InvenMenuController Instance
	{
		get { return _instance; }
	}

	void Awake()
	{
		_instance = this;
	}

	void OnDestroy()
	{
		if (this == _instance)
			_instance = null;
	}

	// an item's icon: a button named after the item's icon, scale times the icon size, holding the item's data
	public static GameObject CreateItemIconObject(ItemData itemData, float scale)
	{
		GameObject iconObject = new GameObject(itemData.iconName);
		UIButton icon = iconObject.AddComponent<UIButton>();
		icon.SetSize(ITEM_ICON_SIZE * scale, ITEM_ICON_SIZE * scale);
		icon.Data = itemData;
		return iconObject;
	}

	// a popup in front of the menu with the item's name coloured by its grade, its icon (a copy of iconObj) and its description
	public void ShowItemDetailPopup(ItemType itemType, GameObject iconObj)
	{
		ItemData itemData = PridaRix.JDItemTable.GetItemData(itemType);
		if (null == itemData) {
			TorchLogger.LogError("[InvenMenuController] cannot find item type - " + itemType);
			return;
		}

		ModalDialogController dialog = UIRootController.CreateSimpleModalDialog(transform, -2.0f);
		if (null == dialog)
			return;

		dialog._btnBackground.Text = TorchColorTag.ColoredItemName(itemData.grade, itemData.displayName);
		dialog._textMessage.Text = itemData.desc;
		dialog._flag = ModalDialogController.MB_OK;
		dialog.Data = itemData;

		if (null != iconObj) {
			GameObject icon = Instantiate(iconObj) as GameObject;
			icon.name = itemData.iconName;
			icon.transform.parent = dialog._btnBackground.transform;
			icon.transform.localPosition = Vector3.up * (dialog.Height / 4.0f) + Vector3.forward * -0.1f;
			icon.transform.localRotation = Quaternion.identity;
		}

		dialog.Show();
	}
}
