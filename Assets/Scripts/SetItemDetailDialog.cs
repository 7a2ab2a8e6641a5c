/*
 * Shows the items of a shop product as a centred row of icon slots inside the inventory menu, with
 * the product name as title. Init stores the product, places the dialog and registers for the back
 * button, then setupUI lays out and fills one slot per item. Each slot's "lens_mark" button
 * carries its item data so a tap opens the item detail popup from the inventory menu.
 */
using UnityEngine;

public class SetItemDetailDialog : MonoBehaviour
{
	public SpriteText _textTitle;
	public GameObject[] _itemObjs;
	
	private obritia.Shop.ProductInfo _productInfo = null;
	
	public void Init(obritia.Shop.ProductInfo productInfo)
	{
		// A null or empty product leaves the dialog unplaced and unregistered.
		if (productInfo == null || productInfo.items.Count == 0)
			return;

		_productInfo = productInfo;

		// Placed in front of the inventory menu, 1 unit toward the camera.
		this.transform.parent = InvenMenuController.Instance.transform;
		transform.localPosition = Vector3.forward * -1.0f;
		transform.localRotation = Quaternion.identity;
		
		UIRootController.ShowLikeModal(this.transform, true);
		UIManager.instance.SetTopMostCtrl(this.transform, new UIManager.OnTopMostCtrlChanged(OnClickBackButton));

		setupUI();
	}

	void OnClickBackButton(Transform topMostCtrl)
	{
		if (this.transform == topMostCtrl)
			OnBtnClose();
	}

	void setupUI()
	{
		float itemWidth = 134.0f;
		
		for (int i = 0; i < _itemObjs.Length; ++i)
			_itemObjs[i].gameObject.SetActiveRecursively(false);

		// Assumes at least as many slots in _itemObjs as product items.
		for (int i = 0; i < _productInfo.items.Count; ++i) {
			_itemObjs[i].gameObject.SetActiveRecursively(true);
			if (i == 0) {
				float itemY = _itemObjs[0].transform.localPosition.y;
				// Centres the row: with 3 items the first slot sits at x = -(134 / 2) * 2 = -134,
				// then 0 and 134; the first slot keeps its own y, read before it is moved.
				_itemObjs[i].transform.localPosition = Vector3.left * (itemWidth / 2.0f) * (_productInfo.items.Count - 1);
				_itemObjs[i].transform.localPosition += Vector3.up * itemY;
			} else {
				_itemObjs[i].transform.localPosition = _itemObjs[i - 1].transform.localPosition + Vector3.right * itemWidth; 
			}
		}

		for (int i = 0; i < _productInfo.items.Count; ++i) {
			TorchItemDef.ItemData itemData = PridaRix.JDItemTable.GetItemData((TorchItemDef.ItemType)_productInfo.items[i].itemType);
			if (itemData != null) {
				GameObject itemIcon = InvenMenuController.CreateItemIconObject(itemData, 1.0f);
				itemIcon.transform.parent = _itemObjs[i].transform;
				itemIcon.transform.localPosition = Vector3.forward * -0.1f;
				itemIcon.transform.localRotation = Quaternion.identity;
				// Named "icon" so OnDetailItem can find it under the lens button's parent slot.
				itemIcon.name = "icon";
			}
			// Slots whose item type is not in the item table stay visible but get no icon, label
			// or tap handler.
			if (itemData == null)
				continue;

			Transform lensTransform = UnityUtil.FindChild(_itemObjs[i].transform, "lens_mark");
			UIButton lensBtn = lensTransform.GetComponent<UIButton>();
			lensBtn.SetInputDelegate(new EZInputDelegate(OnDetailItem));
			lensBtn.Data = itemData;

			bool bPearl = itemData.IsGemGoldBP();
			_itemObjs[i].GetComponent<UIButton>().Text = TorchColorTag.ColoredItemName(itemData.grade, itemData.displayName, _productInfo.items[i].stackCount, bPearl);

			// The title uses the first item's grade colour with the product name.
			if (i == 0)
				_textTitle.Text = TorchColorTag.ColoredItemName(itemData.grade, _productInfo.name, 1, false);
		}
	}

	void OnDetailItem(ref POINTER_INFO ptr)
	{
		// Only a tap opens the detail popup; other pointer events are ignored.
		if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP)
			return;

		UIButton btn = (UIButton)ptr.targetObj;
		Transform iconTransform = UnityUtil.FindChild(btn.transform.parent, "icon");
		TorchItemDef.ItemData itemData = (TorchItemDef.ItemData)btn.Data;
		InvenMenuController.Instance.ShowItemDetailPopup(itemData.id, iconTransform.gameObject);
	}
	
	void OnBtnClose()
	{
		UIManager.instance.RemoveTopMostCtrl(this.transform);

		GameObject.Destroy(this.gameObject);
	}
}
