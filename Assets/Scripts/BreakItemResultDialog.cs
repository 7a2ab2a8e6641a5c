using System.Collections.Generic;
using UnityEngine;
using obritia.Shop;
using TorchItemDef;

// the result of breaking an item: what the shop server gave for it (RemoveItemAns of a BREAK),
// shown while the dialog is open; OK closes it
public class BreakItemResultDialog : MonoBehaviour
{
	public SpriteText _textTitle;
	public SpriteText _textMessage;
	public UIButton _btnOK;

	/// <summary>
	/// This holds the last dialog awakened. Only that dialog's destroy clears it, so destroying an
	/// older one leaves the newer one in place.
	/// </summary>
	private static BreakItemResultDialog _instance = null;
	public static BreakItemResultDialog Instance
	{
		get { return _instance; }
	}

	void Awake()
	{
		_instance = this;
		_textTitle.Text = TorchStringTable.Instance.GetString("notice");
		_textMessage.Text = string.Empty;
		_btnOK.Text = TorchStringTable.Instance.GetString("ok");
	}

	void OnEnable()
	{
		// This is registered on every enable and removed only by OK.
		UIManager.instance.SetTopMostCtrl(transform, OnClickBackButton);
	}

	void OnDestroy()
	{
		if (this == _instance)
			_instance = null;
	}

	public void OnBreakItemAns(RemoveItemAns ans)
	{
		// the inventory loses the item and gets what it gave
		if (null != InvenMenuController.Instance)
			InvenMenuController.Instance.OnBreakItemAns(ans);

		// On failure only the message changes, and the dialog stays open until OK.
		if (RemoveItemAns.Error.E_OK != ans.errorCode) {
			_textMessage.Text = TorchStringTable.Instance.GetString(RemoveItemAns.Error.E_NO_ITEM == ans.errorCode ? "not_exist_item" : "request_failed");
			return;
		}

		List<string> lines = new List<string>();
		foreach (ItemInfo item in ans.items) {
			ItemData itemData = PridaRix.JDItemTable.GetItemData((ItemType)item.itemType);
			// Item types missing from the item table are left out. When all are missing the
			// message is empty.
			if (null != itemData)
				lines.Add(string.Format(TorchStringTable.Instance.GetString("get_item_a"), TorchColorTag.ColoredItemName(itemData.grade, itemData.displayName, item.stackCount, false)));
		}
		_textMessage.Text = string.Join("\n", lines.ToArray());
	}

	void OnClickBackButton(Transform ctrl)
	{
		// This acts only when this dialog is the top-most control.
		if (ctrl == transform)
			OnBtnOK();
	}

	void OnBtnOK()
	{
		UIManager.instance.RemoveTopMostCtrl(transform);
		Destroy(gameObject);
	}
}
