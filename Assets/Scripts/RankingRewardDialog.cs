/*
 * Presents the player's last-season ranking reward and claims it from the server. Show fills the
 * description and up to two reward slots (BP or gem in the first, an optional item in the second),
 * makes the dialog modal and attaches it to the first UI camera. OK starts Process_RewardReq,
 * which sends the request, waits each frame until OnRewardAns stores the answer, then pays the
 * reward locally or shows an error. Each answered path reaches showNextPopup, either directly or
 * through the error dialog's OK. That popup closes this dialog and announces the new season, and
 * confirming it destroys the dialog.
 */
using UnityEngine;
using PridaRix;
using System.Collections;
using System.Collections.Generic;
using obritia.Game;
using obritia.Shop;

public class RankingRewardDialog : MonoBehaviour
{
    public UIButton _btnTitle;
    public UIButton _btnOK;
    public SpriteText _textDesc;
    public UIButton[] _itemObjs;
    
    /// <summary>
    /// True for the tower ranking. It selects the request's rank number and the season text.
    /// </summary>
    bool _isTower;
    RankRangeAns.RankReward _reward;    // it can be null.
    
    /// <summary>
    /// Prevents a second request from starting while one is in flight.
    /// </summary>
    bool _isInProcess;
    /// <summary>
    /// OnRewardAns sets this and Process_RewardReq polls it, so it is cleared before each request.
    /// </summary>
    RankRewardAns _ans;

    // Use this for initialization
    void Awake()
    {
        _btnTitle.Text = TorchStringTable.Instance.GetString("last_ranking_reward");
        _btnOK.Text = TorchStringTable.Instance.GetString("reward_recv");
    }

    /// <summary>
    /// BP takes precedence over gem. If both amounts are positive, only BP is shown, and payReward
    /// likewise pays only the BP.
    /// </summary>
    public void Show(bool isTower, RankRangeAns.RankReward rankReward)
    {
        uint rank = rankReward.lastRank;
        uint rewardBp = rankReward.rewardBp;        
        uint rewardGem = rankReward.rewardGem;

        _isTower = isTower;
        _reward = rankReward;

        // show modal
        UIRootController.ShowLikeModal(transform, true);
        UIManager.instance.SetTopMostCtrl(transform, OnClickBackButton);

        // show
        this.transform.parent = UIManager.instance.uiCameras[0].camera.transform;
        this.transform.localRotation = Quaternion.identity;
        // Parented to the first UI camera and placed 2 units along its forward axis, so the dialog
        // sits in front of that camera.
        this.transform.localPosition = Vector3.forward * 2.0f;

        _textDesc.Text = string.Format(TorchStringTable.Instance.GetString("rank_reward_a"), rank);

        if (rewardBp > 0)
        {
            // BP
            TorchItemDef.ItemData data = JDItemTable.GetItemData(TorchItemDef.ItemType.BP);
            GameObject iconObject = InvenMenuController.CreateItemIconObject(data, 1.0f);
            iconObject.transform.parent = _itemObjs[0].transform;
            iconObject.transform.localPosition = Vector3.forward * -0.1f;
            iconObject.transform.localRotation = Quaternion.identity;

            _itemObjs[0].GetComponent<UIButton>().Text = TorchColorTag.ColoredItemName(data.grade, data.displayName, rewardBp, true);
        }
        else if (rewardGem > 0)
        {
            // gem
            TorchItemDef.ItemData data = JDItemTable.GetItemData(TorchItemDef.ItemType.Gem);
            GameObject iconObject = InvenMenuController.CreateItemIconObject(data, 1.0f);
            iconObject.transform.parent = _itemObjs[0].transform;
            iconObject.transform.localPosition = Vector3.forward * -0.1f;
            iconObject.transform.localRotation = Quaternion.identity;

            _itemObjs[0].GetComponent<UIButton>().Text = TorchColorTag.ColoredItemName(data.grade, data.displayName, rewardGem, true);
        }

        // The second slot starts hidden and is shown only for an item type the table knows.
        _itemObjs[1].gameObject.SetActiveRecursively(false);

        if (rankReward.itemType > 0)
        {
            TorchItemDef.ItemData data = JDItemTable.GetItemData((TorchItemDef.ItemType)(int)rankReward.itemType);
            if (null != data)
            {
                _itemObjs[1].gameObject.SetActiveRecursively(true);

                GameObject iconObject = InvenMenuController.CreateItemIconObject(data, 1.0f);
                iconObject.transform.parent = _itemObjs[1].transform;
                iconObject.transform.localPosition = Vector3.forward * -0.1f;
                iconObject.transform.localRotation = Quaternion.identity;

                _itemObjs[1].GetComponent<UIButton>().Text = TorchColorTag.ColoredItemName(data.grade, data.displayName, rankReward.stackCount, false);

                // When both slots are visible, each is moved 78 units left from its current
                // position.
                _itemObjs[0].transform.localPosition += Vector3.left * 78;
                _itemObjs[1].transform.localPosition += Vector3.left * 78;
            }
        }
    }

    void OnClickBackButton(Transform topMostCtrl)
    {
        NoticeMessageController.Instance.Show(TorchStringTable.Instance.GetString("cannot_use_back_button"), 0.0f);
    }

    void OnBtnOK()
    {
        if (true == _isInProcess)
        {
            return;
        }

        StartCoroutine("Process_RewardReq");
    }

    IEnumerator Process_RewardReq()
    {
        _isInProcess = true;
        TorchSpinner.Instance.ShowSpinner(true);

        // Rank number 0 requests the tower reward, and 1 requests the other ranking.
        uint rankNo = 0;
        if (false == _isTower)
        {
            rankNo = 1;
        }
        
        _ans = null;
        // If the send fails, the spinner and busy flag are reset and the dialog stays open, so OK
        // can be pressed again.
        if (false == Network.Instance.SendRankRewardReq(rankNo, OnRewardAns))
        {
            TorchSpinner.Instance.ShowSpinner(false);
            _isInProcess = false;
            ErrorPopup.ShowRequestFailed();

            yield break;
        }

        // Checks once per frame until OnRewardAns has stored a non-null answer.
        while (null == _ans)
        {
            yield return null;
        }

        // NOT_EXIST_REWARD and ALREADY_PAYED get their own messages. Any other non-NONE code shows
        // the generic request failure.
        switch (_ans.errorCode)
        {
            case RankRewardAns.Error.NONE:
            {
                payReward();
            }
            break;

            case RankRewardAns.Error.NOT_EXIST_REWARD:
            {
                showErrorMessage("reward_not_exist");
            }
            break;

            case RankRewardAns.Error.ALREADY_PAYED:
            {
                showErrorMessage("reward_already_payed");
            }
            break;

            default:
            {
                showErrorMessage("request_failed");
            }
            break;
        }

        TorchSpinner.Instance.ShowSpinner(false);
        _isInProcess = false;
    }

    /// <summary>
    /// A null reward skips local payment and goes straight to the season popup. Otherwise BP wins
    /// over gem as in Show, the item is added only if its type is in the table, and the UI refresh
    /// and flush happen once at the end.
    /// </summary>
    void payReward()
    {
        if (null == _reward)
        {
            showNextPopup();
            return;
        }

        if (_reward.rewardBp > 0)
        {
            JDGameData.BP += _reward.rewardBp;
        }
        else if (_reward.rewardGem > 0)
        {
            JDGameData.Gem += _reward.rewardGem;
        }

        if (_reward.itemType > 0)
        {
            TorchItemDef.ItemData data = JDItemTable.GetItemData((TorchItemDef.ItemType)(int)_reward.itemType);
            if (null != data)
            {
                JDGameData.AddSelCharItem(new obritia.Game.JDSaveData_v1.PerItemInfo()
                {
                    itemType = _reward.itemType,
                    stackCount = _reward.stackCount
                }, 
                true);
            }
        }

        GoldGemBPController.Instance.UpdateUI();

        JDGameData.Flush();
        
        showNextPopup();
    }

    /// <summary>
    /// The error dialog's OK continues into showNextPopup, so an error still closes this dialog and
    /// announces the new season.
    /// </summary>
    void showErrorMessage(string errorMsg)
    {
        ModalDialogController modalDialog = UIRootController.CreateSimpleModalDialog(null, 1.0f);
        modalDialog._btnBackground.Text = TorchStringTable.Instance.GetString("error");
        modalDialog._textMessage.Text = TorchStringTable.Instance.GetString(errorMsg);
        modalDialog._btnOK.Text = TorchStringTable.Instance.GetString("ok");
        modalDialog._flag = ModalDialogController.MB_OK;
        modalDialog._callbackOK = OnShowNextPopup;
        modalDialog.Show(true);
    }

    void OnRewardAns(RankRewardAns ans)
    {
        _ans = ans;
    } 

    void OnShowNextPopup(ModalDialogController dialog)
    {
        showNextPopup();
    }

    /// <summary>
    /// Drops the modal state and the back-button hook before opening the season notice, whose text
    /// depends on _isTower.
    /// </summary>
    void showNextPopup()
    {
        UIRootController.ShowLikeModal(transform, false);
        UIManager.instance.RemoveTopMostCtrl(transform);

        ModalDialogController modalDialog = UIRootController.CreateSimpleModalDialog(null, 2.0f);
        modalDialog._btnBackground.Text = TorchStringTable.Instance.GetString("notice");

        // start next season
        if (_isTower)
        {
            modalDialog._textMessage.Text = TorchStringTable.Instance.GetString("tower_level_init");
        }
        else
        {
            modalDialog._textMessage.Text = TorchStringTable.Instance.GetString("deathmatch_level_init");
        }

        modalDialog._btnOK.Text = TorchStringTable.Instance.GetString("ok");
        modalDialog._flag = ModalDialogController.MB_OK;
        modalDialog._callbackOK = OnStartNextSeason;
        modalDialog.Show(true);                   
    }

    /// <summary>
    /// Only the tower menu is told that a new season starts, and only if its instance exists. The
    /// dialog destroys itself in both cases.
    /// </summary>
    void OnStartNextSeason(ModalDialogController dialog)
    {        
        if (_isTower && null != UnlimitedTowerMenuController.Instance)
        {
            UnlimitedTowerMenuController.Instance.OnStartNextSeason();
        }
        Destroy(gameObject);
    }
}
