/*
 * Modal dialog that shows a past ranking reward and claims it from the server. Show stores the
 * rank table number, item type and count, places the dialog in front of the first UI camera, and
 * registers it as the top-most control so the back button only shows a notice. When OnBtnOK runs,
 * a coroutine sends the claim request and polls for the answer for about ten seconds. On success,
 * payReward credits the reward locally and closes the dialog. Server errors leave the dialog up
 * behind an error popup whose OK closes it. Failure to send or a timeout closes it at once.
 */
using UnityEngine;
using System.Collections;
using obritia.Game;

public class BossRaidRankingRewardDialog : MonoBehaviour {
  
  public UIButton _btnTitle;
  
  public UIButton _btnOK;
  
  public SpriteText _textDesc;
  
  public UIButton _btnImgIcon;
  
  private GameObject _iconObj;
  
  /// <summary>
  /// Holds rankTableNo, which is the value sent in the claim request; the displayed rank goes only
  /// into the description text.
  /// </summary>
  private uint _rankNo = 0;
  private TorchItemDef.ItemType _itemType;
  private uint _stackCount = 0;
  
  private TorchItemDef.ItemData _itemData;
  
  void Awake() {
    _btnTitle.Text = TorchStringTable.Instance.GetString("last_ranking_reward");
    _btnOK.Text = TorchStringTable.Instance.GetString("reward_recv");
  }
  
  /// <summary>
  /// Blocks repeat OK presses while a request is running; closeDialog and the end of the coroutine
  /// clear it.
  /// </summary>
  private bool _isInProcess = false;
  public void Show(uint rankTableNo, uint rank, TorchItemDef.ItemType itemType, uint stackCount) {
    _rankNo = rankTableNo;
    _itemType = itemType;
    _stackCount = stackCount;
    
    UIRootController.ShowLikeModal(this.transform, true);
    
    UIManager.instance.SetTopMostCtrl(this.transform, new UIManager.OnTopMostCtrlChanged(OnClickBackButton));
    
    this.transform.parent = UIManager.instance.uiCameras[0].camera.transform;
    this.transform.localRotation = Quaternion.identity;
    this.transform.localPosition = Vector3.forward * 2f;
    
    _textDesc.Text = string.Format(TorchStringTable.Instance.GetString("rank_reward_a"), rank);
    
    _itemData = PridaRix.JDItemTable.GetItemData(itemType);
    // An unknown item type leaves the dialog without an icon or item name, and payReward then
    // skips the item branch.
    if(_itemData == null) return;
    
    _iconObj = InvenMenuController.CreateItemIconObject(_itemData, 1.5f);
    _iconObj.transform.parent = _btnImgIcon.transform;
    _iconObj.transform.localRotation = Quaternion.identity;
    // The negative z puts the icon just in front of the button face.
    _iconObj.transform.localPosition = Vector3.forward * -0.1f;
    
    _btnImgIcon.Text = TorchColorTag.ColoredItemName(_itemData.grade, _itemData.displayName, stackCount);
    
  }
  
  private void OnClickBackButton(Transform topMostCtrl) {
    NoticeMessageController.Instance.Show(TorchStringTable.Instance.GetString("cannot_use_back_button"));
  }
  
  /// <summary>
  /// Ignored while a request is in progress.
  /// </summary>
  private void OnBtnOK() {
    if(_isInProcess) return;
    
    StartCoroutine("Process_RewardReq");
  }
  
  
  /// <summary>
  /// Set only by OnRewardAns; reset to null before each send so the polling loop waits for a fresh
  /// answer.
  /// </summary>
  private RankRewardAns _ans;
  IEnumerator Process_RewardReq() {
    _isInProcess = true;
    TorchSpinner.Instance.ShowSpinner();
    
    _ans = null;
    if(false == Network.Instance.SendRankRewardReq(_rankNo, new Network.OnRankRewardAns(OnRewardAns))) {
      closeDialog();
      ErrorPopup.ShowRequestFailed();
      yield break;
    }
    
    // Polls every 0.1 s and gives up after 100 tries, about 10 seconds, closing the dialog and
    // showing the request-failed popup.
    int count = 0;
    while(_ans == null) {
      yield return new WaitForSeconds(0.1f);
      if(++count >= 100) {
        closeDialog();
        ErrorPopup.ShowRequestFailed();
        yield break;
      }
    }
    
    // AlreadyPayed and NotExist get their own messages. ERR_INVALID_OBJ and any other code show
    // the generic failure. Only NONE credits the reward.
    switch(_ans.errorCode) {
    case RankRewardAns.Error.AlreadyPayed:
      showErrorMessage("reward_already_payed");
      break;
    case RankRewardAns.Error.NotExist:
      showErrorMessage("reward_not_exist");
      break;
    case RankRewardAns.Error.NONE:
      payReward();
      break;
    case RankRewardAns.Error.ERR_INVALID_OBJ:
    default:
      showErrorMessage("request_failed");
      break;
    }
    
    // On the error branches this clears the spinner and the flag while the error popup stays open;
    // on success closeDialog has already done it.
    TorchSpinner.Instance.ShowSpinner(false);
    _isInProcess = false;
  }
  
  /// <summary>
  /// Gem, BP and Gold add the stack count to the matching currency. Any other type is added as an
  /// item to the selected character, but only if its item data was found. The currency UI is then
  /// refreshed, the data flushed and the dialog closed.
  /// </summary>
  private void payReward() {
    if(_itemType == TorchItemDef.ItemType.Gem) {
      PridaRix.JDGameData.Gem += _stackCount;
    }
    else if(_itemType == TorchItemDef.ItemType.BP) {
      PridaRix.JDGameData.BP += _stackCount;
    }
    else if(_itemType == TorchItemDef.ItemType.Gold) {
      PridaRix.JDGameData.Gold += _stackCount;
      // Only the gold branch shows the auto-save indicator, and only for account-based data.
      if(PridaRix.JDGameData.IsAccountBased()) {
        AutoSaveManager.Instance.Show();
      }
    }
    else {
      if(null != _itemData) {
        PridaRix.JDGameData.AddSelCharItem(new JDSaveData_v1.PerItemInfo() { itemType = (uint)_itemType, stackCount = _stackCount }, true);
      }
    }
    
    if(null != GoldGemBPController.Instance) {
      GoldGemBPController.Instance.UpdateUI();
    }
    
    PridaRix.JDGameData.Flush();
    
    closeDialog();
  }
  
  void OnRecvRewardOK(ModalDialogController dialog) {
    closeDialog();
  }
  
  /// <summary>
  /// Undoes what Show set up: the spinner, the in-process flag, the modal state and the top-most
  /// registration. It then destroys the dialog object.
  /// </summary>
  private void closeDialog() {
    TorchSpinner.Instance.ShowSpinner(false);
    _isInProcess = false;
    
    UIRootController.ShowLikeModal(this.transform, false);
    
    UIManager.instance.RemoveTopMostCtrl(this.transform);
    
    Destroy(gameObject);
  }
  
  private void showErrorMessage(string errorMsg) {
    ModalDialogController popupController = UIRootController.CreateSimpleModalDialog(null, 1f);
    popupController._btnBackground.Text = TorchStringTable.Instance.GetString("error");
    popupController._textMessage.Text = TorchStringTable.Instance.GetString(errorMsg);
    popupController._btnOK.Text = TorchStringTable.Instance.GetString("ok");
    popupController._flag = ModalDialogController.MB_OK;
    popupController._callbackOK = new ModalDialogController.OnOK(OnRecvRewardOK);
    popupController.Show();
  }
  
  /// <summary>
  /// Called back by Network; it only stores the answer, and the polling coroutine handles it.
  /// </summary>
  private void OnRewardAns(RankRewardAns ans) {
    _ans = ans;
  }
}
