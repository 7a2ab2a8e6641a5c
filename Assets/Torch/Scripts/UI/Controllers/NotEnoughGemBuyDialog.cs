/*
 * Offers to buy one fixed gem product when the player is short of gems. Awake hides the dialog if
 * the product is missing from either the shop client or the in-app purchase manager; otherwise it
 * fills in the name and price. Yes hides the modal and starts a coroutine that sends the buy
 * request and polls for the answer, which the shop callback stores in _ans. When a send fails or
 * times out, the coroutine reconnects and resends; when the answer asks for it, the coroutine
 * starts the store purchase.
 */
using System.Collections;
using System.Collections.Generic;
using obritia.Shop;
using UnityEngine;

public class NotEnoughGemBuyDialog : UnityEngine.MonoBehaviour {
	public SpriteText _title;
	public SpriteText _desc;
	public SpriteText _yes;
	public SpriteText _no;
	public SpriteText _gemName;
	public SpriteText _gemPrice;

	private ProductInfo _product = null;
	private ProductBuyAns _ans = null;
	private string _productId = "daaf_7gem";

	private void Awake() {
		_title.Text = TorchStringTable.Instance.GetString("notice", true);
		_desc.Text = TorchStringTable.Instance.GetString("not_enough_gem", true) + " " +
													TorchStringTable.Instance.GetString("q_goto_shop", true);
		_yes.Text = TorchStringTable.Instance.GetString("yes", true);
		_no.Text = TorchStringTable.Instance.GetString("no", true);

		_product = ShopClient.Instance.GetCashProduct(_productId);
		if(_product == null)
		{
			gameObject.SetActiveRecursively(false);
			return;
		}

		IAPManager.Product product = IAPManager.Instance.GetProduct(_productId);
		if(product== null)
		{
			gameObject.SetActiveRecursively(false);
			return;
		}

		// The shown price is the catalogue dollar price less one cent. A price of 5 shows as
		// "$4.99".
		_gemPrice.Text = "$"+((float)_product.dollarPrice - 0.01f).ToString("0.00");
		TorchItemDef.ItemData itemData = PridaRix.JDItemTable.GetItemData(TorchItemDef.ItemType.Gem);
		_gemName.Text = TorchColorTag.ColoredItemName(itemData.grade, itemData.displayName, 7, true);

		UIManager.instance.SetTopMostCtrl(transform, OnClickBackButton);
	}

	private void OnClickBackButton(Transform topMostCtrl) {
		if (transform == topMostCtrl) {
			OnBtnNo();
		}
	}

	private void showShopDisconnectedNotice() {
		ModalDialogController dialog = UIRootController.CreateSimpleModalDialog(null, 0.5f);
		dialog._btnBackground.Text = TorchStringTable.Instance.GetString("notice", true);
		dialog._textMessage.Text =  TorchStringTable.Instance.GetString("shop_disconnected", true);
		dialog._btnOK.Text = TorchStringTable.Instance.GetString("ok", true);
		dialog._flag = ModalDialogController.MB_OK;
		dialog.Show(true);
	}

	private void OnBtnYes() {
		// The dialog leaves the modal layer and the back-key stack, but its GameObject is kept
		// active. Unity coroutines run only on active objects, so the buy coroutine needs it.
		UIRootController.ShowLikeModal(transform, false);
		UIManager.instance.RemoveTopMostCtrl(transform);

		TorchSpinner.Instance.ShowSpinner(true);
		gameObject.active = true;
		StartCoroutine("Process_SendProductBuyReq");
	}

	private void OnBtnNo() {
		UIRootController.ShowLikeModal(transform, false);
		UIManager.instance.RemoveTopMostCtrl(transform);
		Destroy(gameObject);
	}

	IEnumerator Process_SendProductBuyReq() {
		_ans = null;

		bool needReconnect = false;
		// The first answer is awaited for at most 6 polls of 0.5 s, which is 3 s. A failed send
		// goes straight to reconnecting.
		if(ShopClient.Instance.SendProductBuyReq(_product.productCode, OnProductBuyAns))
		{
			int sec = 0;
			while(_ans== null)
			{
				yield return new WaitForSeconds(0.5f);
				if(++sec >= 6)
				{
					needReconnect = true;
					break;
				}
			}
		}
		else
		{
			needReconnect = true;
		}

		if(needReconnect)
		{
			ShopClient.Instance.Reconnect();
			int sec = 0;
			// Waits up to 10 polls, or 5 s, for the connection and login before resending. Giving
			// up shows the disconnected notice and hides the spinner.
			while(!ShopClient.Instance.IsConnected() || !ShopClient.Instance.IsLogined())
			{
				yield return new WaitForSeconds(0.5f);
				if(++sec >= 10)
				{
					showShopDisconnectedNotice();
					TorchSpinner.Instance.ShowSpinner(false);
					gameObject.active = false;
					yield break;	
				}
			}

			_ans = null;
			if(!ShopClient.Instance.SendProductBuyReq(_product.productCode, OnProductBuyAns))
			{
				showShopDisconnectedNotice();
				TorchSpinner.Instance.ShowSpinner(false);
				gameObject.active = false;
				yield break;
			}
		}

		// If the answer already came in the first wait, this loop passes at once. Otherwise it
		// waits up to 5 s more.
		int secWait = 0;
		while(_ans == null)
		{
			yield return new WaitForSeconds(0.5f);
			if(++secWait >= 10)
			{
				showShopDisconnectedNotice();
				TorchSpinner.Instance.ShowSpinner(false);
				gameObject.active = false;
				yield break;
			}
		}
		
		// Only a WaitIapAnswer result goes on to the store purchase, using the server's
		// transaction id. That path leaves the spinner visible, while every other result hides it.
		if(_ans.errorCode == ProductBuyAns.Error.WaitIapAnswer)
		{
			IAPManager.Instance.StartPurchaseTransaction(_productId, _ans.trid.ToString(), _product.name);
		}
		else
		{
			TorchSpinner.Instance.ShowSpinner(false);
		}
		
		gameObject.active = false;
	}

	private void OnProductBuyAns(ProductBuyAns ans) {
		TorchLogger.Log("[GemBuyDialog] OnProuctBuyAns");
		_ans = ans;
	}
}
