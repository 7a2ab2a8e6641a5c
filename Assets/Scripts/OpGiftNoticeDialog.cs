/*
 * Presents a gift notice as a modal dialog, lets the player claim the gift from the server, and
 * applies the granted items to local game data. Show fills the description and one slot per gift
 * item, then registers the dialog as the top-most control. The claim button sends a request. Its
 * answer arrives in OnOpRecvGiftAns, and a ten-second coroutine handles the case where no answer
 * comes. Both the answer path and the timeout path hide the dialog. _end turns true after a
 * successful grant or when the retry-later notice is shown, and callers poll IsEnded to know when
 * to move on.
 */
using UnityEngine;
using PridaRix;
using System.Collections;
using System.Collections.Generic;
using obritia.Shop;

public class OpGiftNoticeDialog : MonoBehaviour
{
    public SpriteText _textTitle;
    public SpriteText _textDesc;
    public UIButton _btnRecvGift;
    public UIButton[] _itemObjs;

    /// <summary>
    /// Kept from Show so the claim request and the later hide calls refer to the same gift.
    /// </summary>
    OpGiftNoti.GiftInfo _giftInfo;
    
    /// <summary>
    /// Read through IsEnded. Each Show(true) resets it to false, and showRetryLaterNotice or a
    /// finished grant sets it.
    /// </summary>
    bool _end = false;

    void Awake()
    {
        _textTitle.Text = TorchStringTable.Instance.GetString("notice_gift");
        _btnRecvGift.Text = TorchStringTable.Instance.GetString("recv_gift");
    }

    /// <summary>
    /// Show registers this as the back-button handler, so the back key only shows a notice and
    /// never closes the dialog.
    /// </summary>
    void OnClickBackButton(Transform topMostCtrl)
    {
        NoticeMessageController.Instance.Show(TorchStringTable.Instance.GetString("cannot_use_back_button"), 0.0f);
    }

    /// <summary>
    /// Opens an OK-only modal saying the gift could not be received, and marks the flow ended so a
    /// polling caller stops waiting.
    /// </summary>
    void showRetryLaterNotice()
    {
        ModalDialogController modalDialog = UIRootController.CreateSimpleModalDialog(null, 0.5f);
        modalDialog._btnBackground.Text = TorchStringTable.Instance.GetString("notice");
        modalDialog._textMessage.Text = TorchStringTable.Instance.GetString("failed_recv_gift");
        modalDialog._btnOK.Text = TorchStringTable.Instance.GetString("ok");
        modalDialog._flag = ModalDialogController.MB_OK;
        modalDialog.Show(true);

        _end = true;
    }

    /// <summary>
    /// With isShow true the dialog is filled from giftInfo. With false it is only hidden and the
    /// back-button hook removed, and giftInfo is not read.
    /// </summary>
    public void Show(bool isShow, OpGiftNoti.GiftInfo giftInfo)
    {
        UIRootController.ShowLikeModal(transform, isShow);

        if (isShow)
        {
            _giftInfo = giftInfo;

            _end = false;

            _textDesc.Text = giftInfo.desc;

            // Each slot index below the gift's item count gets that item, and the remaining slots
            // are hidden. For example, with three slots and one item, slots 1 and 2 are
            // deactivated.
            for (int i = 0; i < _itemObjs.Length; ++i)
            {
                if (i < giftInfo.items.Count)
                {
                    TorchItemDef.ItemData itemData = JDItemTable.GetItemData((TorchItemDef.ItemType)giftInfo.items[i].itemType);

                    // An unknown item type or a failed icon creation hides only that slot and
                    // continues, so the other items still appear.
                    if (null == itemData)
                    {
                        TorchLogger.LogError("[ERROR] cannot find item type - " + giftInfo.items[i].itemType);
                        _itemObjs[i].gameObject.SetActiveRecursively(false);
                        continue;
                    }
                    
                    GameObject iconObject = InvenMenuController.CreateItemIconObject(itemData, 1.0f);
                    if (null == iconObject)
                    {
                        TorchLogger.LogError("[ERROR] cannot instantite icon object - " + giftInfo.items[i].itemType);
                        _itemObjs[i].gameObject.SetActiveRecursively(false);
                        continue;
                    }

                    iconObject.transform.parent = _itemObjs[i].transform;
                    iconObject.transform.localRotation = Quaternion.identity;
                    // A small negative z places the icon just in front of the slot button.
                    iconObject.transform.localPosition = Vector3.forward * -0.1f;
                    
                    // Gem and gold amounts are formatted with commas. Other item counts are shown
                    // without them.
                    bool useCommaNumber = false;
                    if (itemData.category == TorchItemDef.ItemCategory.Gem
                        || itemData.category == TorchItemDef.ItemCategory.Gold)
                    {
                        useCommaNumber = true;
                    }
                    
                    _itemObjs[i].Text = TorchColorTag.ColoredItemName(itemData.grade, itemData.displayName, giftInfo.items[i].stackCount, useCommaNumber);
                }
                else
                {
                    _itemObjs[i].gameObject.SetActiveRecursively(false);
                }
            }

            // Every slot is shifted, hidden ones included. The offset is added to the current
            // position, so it builds up if Show(true) runs again on the same instance.
            if (giftInfo.items.Count == 2)
            {
                // show as center align
                for (int i = 0; i < _itemObjs.Length; ++i)
                {
                    _itemObjs[i].transform.localPosition += Vector3.left * 80.0f;
                }
            }

            // While the dialog is open, the back key is routed to OnClickBackButton.
            UIManager.instance.SetTopMostCtrl(transform, OnClickBackButton);
        }
        else
        {
            UIManager.instance.RemoveTopMostCtrl(transform);
        }
    }

    public bool IsEnded()
    {
        return _end;
    }

    /// <summary>
    /// Switches _btnRecvGift between normal and disabled state and greys its label when disabled.
    /// </summary>
    void enableButton(UIButton btn, bool isEnable)
    {
        _btnRecvGift.SetControlState((isEnable == true) ? UIButton.CONTROL_STATE.NORMAL : UIButton.CONTROL_STATE.DISABLED);
        _btnRecvGift.spriteText.SetColor((isEnable == true) ? Color.white : Color.gray);
    }

    void OnBtnRecvGift()
    {
        // Disabled before sending so repeated taps cannot send a second request.
        enableButton(_btnRecvGift, false);

        // A false return means the request was not sent. The button is re-enabled and the retry
        // notice shown, without starting the timeout.
        if (false == ShopClient.Instance.SendRecvOpGiftReq(_giftInfo.giftId, OnOpRecvGiftAns))
        {
            enableButton(_btnRecvGift, true);
            showRetryLaterNotice();
        }
        else
        {
            TorchSpinner.Instance.ShowSpinner(true);
            // Started by name so OnOpRecvGiftAns can stop it with StopCoroutine(string), which
            // only stops coroutines started by name.
            StartCoroutine("Process_Timeout");
        }
    }

    /// <summary>
    /// Continues past the wait only if it was not stopped within ten seconds. It then clears the
    /// spinner, restores the button, shows the retry notice (ending the flow) and hides the dialog.
    /// </summary>
    IEnumerator Process_Timeout()
    {
        yield return new WaitForSeconds(10.0f);

        TorchSpinner.Instance.ShowSpinner(false);

        enableButton(_btnRecvGift, true);
        showRetryLaterNotice();
        Show(false, _giftInfo);
    }

    void OnOpRecvGiftAns(OpRecvGiftAns ans)
    {
        // Stopping the timeout first keeps it from reporting a failure after the request has
        // already been answered.
        StopCoroutine("Process_Timeout");
        TorchSpinner.Instance.ShowSpinner(false);

        enableButton(_btnRecvGift, true);

        // Hidden before the result is checked, so failure and success both close the dialog.
        Show(false, _giftInfo);

        if (false == ans.success)
        {
            showRetryLaterNotice();
            return;
        }

        // Set for gold and for each item added to the character, but not for gem or BP. It decides
        // whether the auto-save dialog opens below.
        bool isRewardGold = false;
        NoticeMessageController.Instance.Show(TorchStringTable.Instance.GetString("complete_recv_gift"), 0.0f);
        foreach (ItemInfo itemInfo in ans.items)
        {
            // Gold, gem and BP go straight into the currency totals with their UI refreshed. Any
            // other type becomes an item on the selected character.
            if ((uint)TorchItemDef.ItemType.Gold == itemInfo.itemType)
            {
                JDGameData.Gold += itemInfo.stackCount;
                MenuManager.Instance.UpdateUI_Gold();
                isRewardGold = true;
            }
            else if ((uint)TorchItemDef.ItemType.Gem == itemInfo.itemType)
            {
                JDGameData.Gem += itemInfo.stackCount;
                MenuManager.Instance.UpdateUI_Gem();
            }
            else if ((uint)TorchItemDef.ItemType.BP == itemInfo.itemType)
            {
                JDGameData.BP += itemInfo.stackCount;
                MenuManager.Instance.UpdateUI_BP();
            }
            else
            {
                TorchItemDef.ItemData itemData = JDItemTable.GetItemData((TorchItemDef.ItemType)itemInfo.itemType);
                // Types missing from the item table are skipped without adding anything.
                if (null == itemData)
                {
                    continue;
                }

                obritia.Game.JDSaveData_v1.PerItemInfo item = null;
                // Equipable items are built through the inventory helper and keep the server's
                // iid. Other items carry only type and stack count, with iid 0.
                if (itemData.IsEquipable())
                {
                    item = InvenMenuController.CreateDummyItemInfo(itemData, itemInfo);
                    item.iid = itemInfo.iid;
                }
                else
                {
                    item = new obritia.Game.JDSaveData_v1.PerItemInfo();
                    item.itemType = itemInfo.itemType;
                    item.stackCount = itemInfo.stackCount;
                    item.iid = 0;
                }

                JDGameData.AddSelCharItem(item, true);

                isRewardGold = true;
            }
        }
        
        // Flush runs once, after every granted entry has been applied.
        JDGameData.Flush();

        // Auto-save is offered only for account-based data, and only when the flag above was set.
        if (JDGameData.IsAccountBased())
        {
            if (isRewardGold)
            {
                AutoSaveManager.Instance.Show(true, 0, obritia.Game.JDSaveData_v1.PerStageInfo.Rank.UNRANKED);
            }
        }

        _end = true;
    }
}
