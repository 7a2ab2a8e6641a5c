using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TorchItemDef;
using obritia.Game;
using obritia.Shop;
using PridaRix;

// the inventory menu: makes the items' icons and shows an item's detail; the shop is the same menu ("inven" and "shop"):
// the products (the shipped product table, then the shop server's list) and the selected character's items. A tapped
// product is bought after a question (a random box opens at once, GachaResultDialog); a tapped item may be enchanted,
// composed, sold, broken or, a random box, opened. All of it goes to the shop server and its answers show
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
		// the last menu awakened or enabled is the Instance
		_instance = this;
	}

	void OnDestroy()
	{
		// only this menu clears it, so a newer Instance stays
		if (this == _instance)
			_instance = null;
	}

	// an item's icon: a button named after the item's icon, scale times the icon size, holding the item's data
	public static GameObject CreateItemIconObject(ItemData itemData, float scale)
	{
		GameObject iconObject = new GameObject(itemData.iconName);
		UIButton icon = iconObject.AddComponent<UIButton>();
		// a square, e.g. scale 0.5 gives 50 × 50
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

		// at -2 in front of the menu
		ModalDialogController dialog = UIRootController.CreateSimpleModalDialog(transform, -2.0f);
		if (null == dialog)
			return;

		dialog._btnBackground.Text = TorchColorTag.ColoredItemName(itemData.grade, itemData.displayName);
		dialog._textMessage.Text = itemData.desc;
		dialog._flag = ModalDialogController.MB_OK;
		dialog.Data = itemData;

		if (null != iconObj) {
			// a copy: the caller keeps its icon (OnShopDetailItem destroys its own)
			GameObject icon = Instantiate(iconObj) as GameObject;
			icon.name = itemData.iconName;
			icon.transform.parent = dialog._btnBackground.transform;
			// in the top half of the popup, a quarter of its height above the centre and a little
			// toward the camera
			icon.transform.localPosition = Vector3.up * (dialog.Height / 4.0f) + Vector3.forward * -0.1f;
			icon.transform.localRotation = Quaternion.identity;
		}

		dialog.Show();
	}

	//---------------------------------
	// 상점과 인벤토리

	private const string NOT_ENOUGH_GEM_DIALOG_PREFAB = "Dialog_NotEnoughGemBuy";
	private const string GACHA_RESULT_DIALOG_PREFAB = "Dialog_GachaResult";
	private const string RANDOM_BOX_DETAIL_PREFAB = "Dialog_RandomBoxDetail";
	private const string SET_ITEM_DETAIL_PREFAB = "Dialog_SetItemDetail";
	private const string BREAK_RESULT_DIALOG_PREFAB = "Dialog_BreakItemResult";
	private const float DIALOG_DISTANCE = 1.5f;			// UI 카메라에서 대화 상자까지

	public UIScrollList _shopList;			// 상품: 한 줄이 ShopItemController, 줄을 누르면 OnSelectProduct
	public GameObject _prefabShopItem;
	public UIScrollList _invenList;			// 선택한 캐릭터의 아이템: 누른 줄이 아래 버튼들의 것
	public GameObject _prefabInvenItem;

	private ProductInfo _buyProduct = null;			// ProductBuyAns 를 기다리는 상품
	private ProductInfo _boxProduct = null;			// 더 살 수 있는 랜덤 박스 상품 (GachaResultDialog 의 buy more)
	private ItemType _boxType;						// 여는 랜덤 박스
	private string _boxName = null;
	private bool _boxFromShop = false;
	private JDSaveData_v1.PerItemInfo _enchantItem = null;	// EnchantItemAns 를 기다리는 아이템
	private uint _enchantPrice = 0;
	private uint _composeType = 0;					// ComposeItemAns 를 기다리는 아이템의 종류
	private GachaResultDialog _gachaResult = null;

	void OnEnable()
	{
		_instance = this;		// 인벤과 상점은 같은 메뉴: 보이는 쪽이 Instance

		if (null != MenuManager.Instance) {
			MenuManager.Instance.ShowMenuBackButton(true);
			MenuManager.Instance.ShowGoldAndGemUI(true);
			MenuManager.Instance.ShowChatButton(true);
		}
		RefreshInven();
		refreshShop();
	}

	// the products of the shipped table at once, then the shop server's list when it answers (logged in to it)
	private void refreshShop()
	{
		if (null == ShopClient.Instance)
			return;
		// the list is not empty while the shop server's answer is awaited
		showProducts(ShopClient.Instance._products);
		if (ShopClient.Instance.IsLogined())
			ShopClient.Instance.SendProductListReq(OnProductListAns);
	}

	void OnProductListAns(ProductListAns ans)
	{
		// null: the shop server is not reached, the shipped table stays
		if (null == ans || null == this || !gameObject.active)
			return;
		// gem and BP take the server's totals
		JDGameData.Gem = ans.gemCount;
		JDGameData.BP = ans.bpCount;
		updateMoney();
		showProducts(ans.products);
	}

	// the products for the selected character's class, a row each with the icons of its items
	private void showProducts(List<ProductInfo> products)
	{
		_shopList.ClearList(true);
		foreach (ProductInfo product in products) {
			// classType 0 is for every class
			if (0 != product.classType && JDGameData.GetSelCharClassType() != product.classType)
				continue;
			// filled only while empty: the first price found stays on the product, the dollar one
			// too
			if (product.iapId.Length > 0 && 0 == product.cashPrice.Length)
				product.cashPrice = cashPrice(product);

			UIListItemContainer listItem = _shopList.AddItem(_prefabShopItem);
			listItem.name = "product_" + product.productCode;
			listItem.Data = product;
			List<GameObject> itemImgs = new List<GameObject>();
			foreach (ItemInfo item in product.items) {
				ItemData itemData = JDItemTable.GetItemData((ItemType)item.itemType);
				if (null != itemData)
					itemImgs.Add(CreateItemIconObject(itemData, 1.0f));
			}
			listItem.GetComponent<ShopItemController>().Init(listItem, itemImgs);
		}
	}

	// the app store's price of a cash product; its dollar price until the store has answered
	private static string cashPrice(ProductInfo product)
	{
		IAPManager.Product iapProduct = null == IAPManager.Instance ? null : IAPManager.Instance.GetProduct(product.iapId);
		if (null != iapProduct && !string.IsNullOrEmpty(iapProduct._price))
			return iapProduct._price;
		return "$" + product.dollarPrice;
	}

	// the selected character's items, a row each: its name by grade, its enchant level, its stats
	public void RefreshInven()
	{
		_invenList.ClearList(true);
		JDSaveData_v1.PerCharData charData = JDGameData.GetSelectedCharData();
		if (null == charData)
			return;
		// a row is named by the item's index in the character's items; items missing from the
		// table make gaps in the names
		for (int i = 0; i < charData.items.Count; ++i) {
			JDSaveData_v1.PerItemInfo item = charData.items[i];
			ItemData itemData = JDItemTable.GetItemData((ItemType)item.itemType);
			if (null == itemData)
				continue;
			UIListItemContainer listItem = _invenList.AddItem(_prefabInvenItem);
			listItem.name = "inven_" + i;
			listItem.Data = item;
			// e.g. the coloured name, " +2", " 10~15" and the equip tag
			listItem.Text = itemText(itemData, item);
		}
	}

	private static string itemText(ItemData itemData, JDSaveData_v1.PerItemInfo item)
	{
		string text = TorchColorTag.ColoredItemName(itemData.grade, itemData.displayName, item.stackCount, itemData.IsGemGoldBP());
		if (item.enchantLevel > 0)
			text += " +" + item.enchantLevel;
		if (itemData.IsEquipable())
			text += " " + item.minVal + "~" + item.maxVal;
		if (item.equiped)
			text += " [" + TorchStringTable.Instance.GetString("equip") + "]";
		return text;
	}

	// the item's data as a new item of the save data: its base stats, not enchanted
	public static JDSaveData_v1.PerItemInfo CreateDummyItemInfo(ItemData itemData, ItemInfo itemInfo)
	{
		JDSaveData_v1.PerItemInfo item = new JDSaveData_v1.PerItemInfo();
		item.itemType = itemInfo.itemType;
		item.stackCount = itemInfo.stackCount;
		// base stats, enchant level left at its default
		item.minVal = itemData.unionValueMin;
		item.maxVal = itemData.unionValueMax;
		return item;
	}

	// what the shop server gave: gold to the money, items to the selected character (gem and BP come in the answers' totals)
	private static void addItems(List<ItemInfo> items)
	{
		foreach (ItemInfo itemInfo in items) {
			if ((uint)ItemType.Gold == itemInfo.itemType) {
				JDGameData.Gold += itemInfo.stackCount;
				continue;
			}
			// skipped: the answers carry the gem and BP totals, set apart
			if ((uint)ItemType.Gem == itemInfo.itemType || (uint)ItemType.BP == itemInfo.itemType)
				continue;
			ItemData itemData = JDItemTable.GetItemData((ItemType)itemInfo.itemType);
			if (null == itemData)
				continue;
			JDSaveData_v1.PerItemInfo item = CreateDummyItemInfo(itemData, itemInfo);
			// the shop server's id, by which later requests and answers find the item
			item.iid = itemInfo.iid;
			JDGameData.AddSelCharItem(item, true);
		}
	}

	private static void updateMoney()
	{
		if (null == MenuManager.Instance)
			return;
		MenuManager.Instance.UpdateUI_Gold();
		MenuManager.Instance.UpdateUI_Gem();
		MenuManager.Instance.UpdateUI_BP();
	}

	// the detail of a product (its lens): a random box's popup, a set's items, or the one item
	public void OnShopDetailItem(UIListItemContainer listItem)
	{
		ProductInfo product = (ProductInfo)listItem.Data;
		// a product with no items shows nothing
		if (null == product || 0 == product.items.Count)
			return;

		// more than one item is a set
		if (product.items.Count > 1) {
			GameObject setDialog = openDialog(SET_ITEM_DETAIL_PREFAB);
			if (null != setDialog)
				setDialog.GetComponent<SetItemDetailDialog>().Init(product);
			return;
		}

		ItemData itemData = JDItemTable.GetItemData((ItemType)product.items[0].itemType);
		if (null != itemData && ItemCategory.RandomBox == itemData.category) {
			GameObject boxDialog = openDialog(RANDOM_BOX_DETAIL_PREFAB);
			if (null != boxDialog)
				boxDialog.GetComponent<RandomBoxDetailPopupDialog>().Show(product);
			return;
		}
		GameObject iconObj = null == itemData ? null : CreateItemIconObject(itemData, 1.0f);
		ShowItemDetailPopup((ItemType)product.items[0].itemType, iconObj);
		Destroy(iconObj);			// the popup holds its own copy
	}

	private static GameObject openDialog(string prefabName)
	{
		GameObject prefab = Resources.Load(prefabName) as GameObject;
		if (null == prefab) {
			TorchLogger.LogError("[InvenMenuController] cannot load " + prefabName);
			return null;
		}
		GameObject dialog = Instantiate(prefab) as GameObject;
		dialog.transform.parent = UIManager.instance.uiCameras[0].camera.transform;
		dialog.transform.localPosition = Vector3.forward * DIALOG_DISTANCE;
		dialog.transform.localRotation = Quaternion.identity;
		return dialog;
	}

	// a product's row was tapped: buy it?
	void OnSelectProduct()
	{
		AskBuyProduct((ProductInfo)_shopList.SelectedItem.Data);
	}

	// buy the product? (a row, or a random box's detail popup)
	public void AskBuyProduct(ProductInfo product)
	{
		ModalDialogController dialog = UIRootController.CreateSimpleModalDialog(null, 1.0f);
		if (null == dialog)
			return;
		dialog._btnBackground.Text = TorchStringTable.Instance.GetString("buy");
		dialog._textMessage.Text = string.Format(TorchStringTable.Instance.GetString("q_buy_a"), product.name);
		dialog._btnOK.Text = TorchStringTable.Instance.GetString("yes");
		dialog._btnCancel.Text = TorchStringTable.Instance.GetString("no");
		dialog.Data = product;
		dialog._callbackOK = OnBuyOK;
		dialog.Show(true);
	}

	void OnBuyOK(ModalDialogController dialog)
	{
		buyProduct((ProductInfo)dialog.Data);
	}

	// the shop server takes the price (gold is the player's own: looked at first) or asks the app store for a cash product
	private void buyProduct(ProductInfo product)
	{
		if (null == JDGameData.GetSelectedCharData()) {
			ErrorPopup.ShowNoCharacter();
			return;
		}
		// only gold is looked at here: gem, BP and pieces by the server; a cash product skips the
		// gold check
		if (0 == product.iapId.Length && product.goldPrice > JDGameData.Gold) {
			ShowNotEnoughModal(PriceController.PriceType.e_Gold);
			return;
		}
		// set before the request, so the answer can be matched; cleared when the request cannot be
		// sent
		_buyProduct = product;
		if (!ShopClient.Instance.SendProductBuyReq(product.productCode, OnProductBuyAns)) {
			_buyProduct = null;
			ShowShopDisconnectedNotice();
			return;
		}
		TorchSpinner.Instance.ShowSpinner(true);
	}

	void OnProductBuyAns(ProductBuyAns ans)
	{
		TorchSpinner.Instance.ShowSpinner(false);
		ProductInfo product = _buyProduct;
		_buyProduct = null;
		// cleared first: an answer for another product, or when none is awaited, is dropped
		if (null == product || product.productCode != ans.productCode)
			return;

		// gem and BP are taken even when the purchase failed
		JDGameData.Gem = ans.gem;
		JDGameData.BP = ans.bp;
		updateMoney();
		switch (ans.errorCode) {
		case ProductBuyAns.Error.E_OK:
			break;
		// nothing is given yet: the app store purchase goes on with the server's transaction id
		case ProductBuyAns.Error.WaitIapAnswer:
			IAPManager.Instance.StartPurchaseTransaction(product.iapId, ans.trid.ToString(), product.name);
			return;
		case ProductBuyAns.Error.E_NOT_ENOUGH_GEM:
			ShowNotEnoughModal(PriceController.PriceType.e_Gem);
			return;
		case ProductBuyAns.Error.E_NOT_ENOUGH_BP:
			ShowNotEnoughModal(PriceController.PriceType.e_BP);
			return;
		// a failed payment shows the not-enough-gold notice
		case ProductBuyAns.Error.E_PAYMENT_FAIL:
			ShowNotEnoughModal(PriceController.PriceType.e_Gold);
			return;
		case ProductBuyAns.Error.E_NOT_ENOUGH_PIECE:
			ShowNotEnoughModal(PriceController.PriceType.e_Piece);
			return;
		default:
			ErrorPopup.ShowRequestFailed();
			return;
		}

		// the answer carries no gold total, so the price comes off here, only on success
		JDGameData.Gold -= product.goldPrice;
		if (product.piecePrice > 0) {
			JDSaveData_v1.PerItemInfo pieces = JDGameData.GetSelCharItem(ItemType.PIECE);
			if (null != pieces)
				JDGameData.RemoveSelCharItem(pieces, pieces.stackCount - ans.piece);
		}
		addItems(ans.items);
		JDGameData.Flush();
		updateMoney();
		RefreshInven();

		// a random box opens at once
		JDSaveData_v1.PerItemInfo box = 1 == product.items.Count ? randomBox(product.items[0].itemType) : null;
		if (null != box) {
			// kept for the result dialog's buy more
			_boxProduct = product;
			openRandomBox(box, product.name, true);
			return;
		}
		NoticeMessageController.Instance.Show(string.Format(TorchStringTable.Instance.GetString("buy_complete_a"), product.name), 0.0f);
	}

	// the selected character's random box of that type; null when the type is no random box or it has none
	private static JDSaveData_v1.PerItemInfo randomBox(uint itemType)
	{
		ItemData itemData = JDItemTable.GetItemData((ItemType)itemType);
		if (null == itemData || ItemCategory.RandomBox != itemData.category)
			return null;
		return JDGameData.GetSelCharItem(itemData.id);
	}

	// the shop server opens one box: what it held shows in GachaResultDialog
	private void openRandomBox(JDSaveData_v1.PerItemInfo box, string boxName, bool fromShop)
	{
		// kept for the answer and for opening another
		_boxType = (ItemType)box.itemType;
		_boxName = boxName;
		_boxFromShop = fromShop;
		if (!ShopClient.Instance.SendOpenGachaReq(box.itemType, 1, OnOpenGachaAns)) {
			ShowShopDisconnectedNotice();
			return;
		}
		TorchSpinner.Instance.ShowSpinner(true);
	}

	void OnOpenGachaAns(OpenGachaAns ans)
	{
		TorchSpinner.Instance.ShowSpinner(false);
		// on failure or an empty answer the box stays
		if (!ans.success || 0 == ans.items.Count) {
			ErrorPopup.ShowRequestFailed();
			return;
		}

		// one box of the answer's type goes, found by type
		JDSaveData_v1.PerItemInfo box = JDGameData.GetSelCharItem((ItemType)ans.itemType);
		if (null != box)
			JDGameData.RemoveSelCharItem(box, 1);
		addItems(ans.items);
		JDGameData.Flush();

		// the result dialog is made once and reused for later boxes
		if (null == _gachaResult) {
			GameObject dialog = openDialog(GACHA_RESULT_DIALOG_PREFAB);
			if (null == dialog)
				return;
			_gachaResult = dialog.GetComponent<GachaResultDialog>();
		}
		// the menu and the money show what came when the box is opened in the dialog
		_gachaResult.Show(_boxName, (ItemType)ans.itemType, ans.items[0], _boxFromShop ? new GachaResultDialog.OnBuyMore(OnBuyMoreBox) : OnOpenMoreBox, _boxFromShop);
	}

	void OnBuyMoreBox()
	{
		if (null != _boxProduct)
			buyProduct(_boxProduct);
	}

	void OnOpenMoreBox()
	{
		// nothing happens when no box of that type is left
		JDSaveData_v1.PerItemInfo box = randomBox((uint)_boxType);
		if (null != box)
			openRandomBox(box, _boxName, false);
	}

	//---------------------------------
	// 인벤토리의 아이템

	// the selected item of the inventory, and its data; null when none is selected
	private JDSaveData_v1.PerItemInfo selectedItem(out ItemData itemData)
	{
		itemData = null;
		if (null == _invenList.SelectedItem)
			return null;
		JDSaveData_v1.PerItemInfo item = (JDSaveData_v1.PerItemInfo)_invenList.SelectedItem.Data;
		itemData = JDItemTable.GetItemData((ItemType)item.itemType);
		// an item whose type is missing from the item table counts as none selected
		return null == itemData ? null : item;
	}

	void OnBtnOpenBox()
	{
		ItemData itemData;
		JDSaveData_v1.PerItemInfo item = selectedItem(out itemData);
		if (null != item && ItemCategory.RandomBox == itemData.category)
			openRandomBox(item, itemData.displayName, false);
	}

	// an exp booster starts for the selected character (BoosterManager): one goes from its stack, saved (and to the shop
	// server for an account), and the booster widget shows it; while the character's booster runs the player is told so
	void OnBtnUseBooster()
	{
		ItemData itemData;
		JDSaveData_v1.PerItemInfo item = selectedItem(out itemData);
		if (null == item || ItemCategory.Booster != itemData.category)
			return;
		// false while the character's booster runs; the item stays
		if (!BoosterManager.Instance.StartUseExpBooster()) {
			NoticeMessageController.Instance.Show(TorchStringTable.Instance.GetString("in_use_exp_booster"), 0.0f);
			return;
		}
		// the booster is saved before the item goes
		BoosterManager.Instance.Flush();
		JDGameData.RemoveSelCharItem(item, 1);
		JDGameData.Flush();
		if (JDGameData.IsAccountBased())
			AutoSaveManager.Instance.Show(true);
		RefreshInven();
		ExpBoosterUI.Instance.Refresh();
	}

	// enchanted with gold to the next level, up to the enchant table's highest
	void OnBtnEnchant()
	{
		ItemData itemData;
		JDSaveData_v1.PerItemInfo item = selectedItem(out itemData);
		if (null == item || !itemData.IsEquipable())
			return;
		// at the table's highest level no request goes out
		if (item.enchantLevel >= TorchItemEnchantTable.GetMaxEnchantLevel(itemData.id, itemData.level)) {
			NoticeMessageController.Instance.Show(TorchStringTable.Instance.GetString("enchant_max"), 0.0f);
			return;
		}
		// the price of the next level, kept to take off when the answer comes
		uint price = TorchItemEnchantTable.GetPrice(itemData.level, item.enchantLevel + 1, false);
		if (price > JDGameData.Gold) {
			ShowNotEnoughModal(PriceController.PriceType.e_Gold);
			return;
		}
		_enchantItem = item;
		_enchantPrice = price;
		// sent with its index in the character's items
		if (!ShopClient.Instance.SendEnchantReq(OnEnchantItemAns, item, (uint)JDGameData.GetSelectedCharData().items.IndexOf(item), false)) {
			_enchantItem = null;
			ShowShopDisconnectedNotice();
			return;
		}
		TorchSpinner.Instance.ShowSpinner(true);
	}

	void OnEnchantItemAns(EnchantItemAns ans)
	{
		TorchSpinner.Instance.ShowSpinner(false);
		JDSaveData_v1.PerItemInfo item = _enchantItem;
		_enchantItem = null;
		// an answer for another item, or when none is awaited, is dropped
		if (null == item || item.iid != ans.iid)
			return;

		switch (ans.errorCode) {
		case EnchantItemAns.Error.E_OK:
			break;
		case EnchantItemAns.Error.E_NOT_ENOUGH_GOLD:
			ShowNotEnoughModal(PriceController.PriceType.e_Gold);
			return;
		case EnchantItemAns.Error.E_NOT_ENOUGH_GEM:
			ShowNotEnoughModal(PriceController.PriceType.e_Gem);
			return;
		case EnchantItemAns.Error.E_MAX_LEVEL:
			NoticeMessageController.Instance.Show(TorchStringTable.Instance.GetString("enchant_max"), 0.0f);
			return;
		default:
			ErrorPopup.ShowRequestFailed();
			return;
		}

		item.enchantLevel = ans.enchantLevel;
		item.minVal = ans.minVal;
		item.maxVal = ans.maxVal;
		// gold comes off by the price found at the request; gem takes the server's total
		JDGameData.Gold -= _enchantPrice;
		JDGameData.Gem = ans.gem;
		// the item changed in place, not through an add or remove
		JDGameData.SetDirty();
		JDGameData.Flush();
		updateMoney();
		RefreshInven();

		ItemData itemData = JDItemTable.GetItemData((ItemType)item.itemType);
		NoticeMessageController.Instance.Show(string.Format(TorchStringTable.Instance.GetString("enchant_success_a"),
			TorchColorTag.ColoredItemName(itemData.grade, itemData.displayName), item.enchantLevel), 0.0f);
	}

	// two of the item compose into the one of its composeTo; with one of it, gem stands for the other
	void OnBtnCompose()
	{
		ItemData itemData;
		JDSaveData_v1.PerItemInfo item = selectedItem(out itemData);
		if (null == item)
			return;
		// composeTo 0 cannot be composed; the notice shows the name with a count of 2
		if (0 == itemData.composeTo) {
			NoticeMessageController.Instance.Show(string.Format(TorchStringTable.Instance.GetString("compose_need_a"),
				TorchColorTag.ColoredItemName(itemData.grade, itemData.displayName, 2)), 0.0f);
			return;
		}
		// counts items of that type, not their stacks: with fewer than two, gem stands for the
		// second
		bool useGem = countOf(item.itemType) < 2;
		// the answer is not matched to a request: a later compose replaces this type
		_composeType = item.itemType;
		if (!ShopClient.Instance.SendComposeItemReq(OnComposeItemAns, item, (uint)JDGameData.GetSelectedCharData().items.IndexOf(item), useGem)) {
			ShowShopDisconnectedNotice();
			return;
		}
		TorchSpinner.Instance.ShowSpinner(true);
	}

	private static int countOf(uint itemType)
	{
		return JDGameData.GetSelectedCharData().items.FindAll(i => i.itemType == itemType).Count;
	}

	void OnComposeItemAns(ComposeItemAns ans)
	{
		TorchSpinner.Instance.ShowSpinner(false);
		if (ComposeItemAns.Error.E_NOT_ENOUGH_GEM == ans.errorCode) {
			ShowNotEnoughModal(PriceController.PriceType.e_Gem);
			return;
		}
		ItemData composed = JDItemTable.GetItemData((ItemType)ans.itemType);
		if (ComposeItemAns.Error.E_OK != ans.errorCode || null == composed) {
			ErrorPopup.ShowRequestFailed();
			return;
		}

		// the ones that went: the least enchanted of that kind first (as the server takes them)
		List<JDSaveData_v1.PerItemInfo> used = JDGameData.GetSelectedCharData().items.Where(i => i.itemType == _composeType).OrderBy(i => i.enchantLevel).ToList();
		// one item goes with gem, else two, each its whole stack
		for (int i = 0; i < (ans.useGem ? 1 : 2) && i < used.Count; ++i)
			JDGameData.RemoveSelCharItem(used[i], used[i].stackCount);

		ItemInfo got = new ItemInfo();
		got.itemType = ans.itemType;
		got.stackCount = 1;
		got.iid = ans.iid;
		// the result goes in with a stack of 1 and the server's id
		addItems(new List<ItemInfo>() { got });
		JDGameData.Gem = ans.gem;
		JDGameData.Flush();
		updateMoney();
		RefreshInven();
		NoticeMessageController.Instance.Show(string.Format(TorchStringTable.Instance.GetString("get_item_a"),
			TorchColorTag.ColoredItemName(composed.grade, composed.displayName)), 0.0f);
	}

	// sold for its price in gold (the shop server takes it too)
	void OnBtnSell()
	{
		ItemData itemData;
		JDSaveData_v1.PerItemInfo item = selectedItem(out itemData);
		if (null == item)
			return;
		// no answer is awaited: the item goes here once the request is sent
		if (!ShopClient.Instance.SendRemoveItemReq(item.iid, true)) {
			ShowShopDisconnectedNotice();
			return;
		}
		// e.g. a sell price of 50 and a stack of 3 gives 150 gold
		uint price = itemData.sellPrice * item.stackCount;
		JDGameData.Gold += price;
		JDGameData.RemoveSelCharItem(item, item.stackCount);
		JDGameData.Flush();
		updateMoney();
		RefreshInven();
		ItemData gold = JDItemTable.GetItemData(ItemType.Gold);
		NoticeMessageController.Instance.Show(string.Format(TorchStringTable.Instance.GetString("get_item_a"),
			TorchColorTag.ColoredItemName(gold.grade, gold.displayName, price, true)), 0.0f);
	}

	// broken on the shop server: BreakItemResultDialog shows what it gave
	void OnBtnBreak()
	{
		ItemData itemData;
		JDSaveData_v1.PerItemInfo item = selectedItem(out itemData);
		if (null == item)
			return;
		if (!ShopClient.Instance.SendRemoveItemReq(item.iid, false)) {
			ShowShopDisconnectedNotice();
			return;
		}
		// the item goes in OnBreakItemAns, not here
		openDialog(BREAK_RESULT_DIALOG_PREFAB);
	}

	// the shop server broke the item: it goes, what it gave comes
	public void OnBreakItemAns(RemoveItemAns ans)
	{
		// on an error nothing changes
		if (RemoveItemAns.Error.E_OK != ans.errorCode)
			return;
		// found by the server's id; what it gave comes even when the item is no longer there
		JDSaveData_v1.PerItemInfo item = JDGameData.GetSelectedCharData().items.Find(i => i.iid == ans.iid);
		if (null != item)
			JDGameData.RemoveSelCharItem(item, item.stackCount);
		addItems(ans.items);
		JDGameData.Flush();
		updateMoney();
		RefreshInven();
	}

	// a weapon or a cloth of the character's class is put on (the one of its kind it wore comes off) or, worn, taken
	// off; one whose level requirement is above the character's level is refused. Saved, and an account's goes to the
	// shop server (its char sync)
	void OnBtnEquip()
	{
		ItemData itemData;
		JDSaveData_v1.PerItemInfo item = selectedItem(out itemData);
		JDSaveData_v1.PerCharData charData = JDGameData.GetSelectedCharData();
		// an item that is not equipable or not for the character's class is ignored
		if (null == item || !itemData.IsEquipable() || (uint)itemData.req.classReq != charData.classType)
			return;
		// the level is looked at only when putting on; taking off is always allowed
		if (!item.equiped && itemData.req.levelReq > charData.level) {
			NoticeMessageController.Instance.Show(TorchStringTable.Instance.GetString("level_low"), 0.0f);
			return;
		}
		// before the toggle, any other worn item of the same category comes off
		foreach (JDSaveData_v1.PerItemInfo worn in charData.items) {
			ItemData wornData = worn.equiped && worn != item ? JDItemTable.GetItemData((ItemType)worn.itemType) : null;
			if (null != wornData && wornData.category == itemData.category)
				worn.equiped = false;
		}
		item.equiped = !item.equiped;
		JDGameData.SetDirty();
		JDGameData.Flush();
		if (JDGameData.IsAccountBased())
			AutoSaveManager.Instance.Show(false);
		RefreshInven();
	}

	//---------------------------------
	// 알림

	// short of that money: for gem the offer to buy gems (NotEnoughGemBuyDialog), else a notice
	public static void ShowNotEnoughModal(PriceController.PriceType priceType)
	{
		if (PriceController.PriceType.e_Gem == priceType) {
			GameObject dialog = openDialog(NOT_ENOUGH_GEM_DIALOG_PREFAB);
			if (null != dialog && !dialog.active) {
				// the gem product is not for sale now
				Destroy(dialog);
				ErrorPopup.ShowNotEnoughGem();
			}
			return;
		}
		if (PriceController.PriceType.e_BP == priceType) {
			ErrorPopup.ShowNotEnoughBP();
			return;
		}
		// every other type shows the gold notice
		ErrorPopup.ShowCustomError(PriceController.PriceType.e_Piece == priceType ? "not_enough_piece" : "not_enough_gold");
	}

	public static void ShowShopDisconnectedNotice()
	{
		ErrorPopup.ShowShopDisconnectedNotice();
	}
}
