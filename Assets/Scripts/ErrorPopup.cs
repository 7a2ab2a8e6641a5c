/*
 * Static helpers that each build a one-button modal popup with
 * UIRootController.CreateSimpleModalDialog. Each fills the title, message and OK text from
 * TorchStringTable, sets MB_OK and shows the popup. They differ in the message key, the title key
 * ("notice" or "error"), the optional arguments passed to CreateSimpleModalDialog, and whether
 * pressing OK quits the application through OnExitGame. A few build their message. The
 * hack-detection popups resolve an item or skill name and format it into a template. The login
 * popup chooses between a localized message with a support code and a generic message carrying the
 * numeric error code.
 */
using obritia.Login;

/// <summary>
/// Holds no state and is not a component, so any code can call these without a scene object.
/// </summary>
public class ErrorPopup {
  
  /// <summary>
  /// Default-sized notice for a lost shop connection; pressing OK only closes it.
  /// </summary>
  public static void ShowShopDisconnectedNotice() {
    ModalDialogController popupController = UIRootController.CreateSimpleModalDialog();
    popupController._btnBackground.Text = TorchStringTable.Instance.GetString("notice");
    popupController._textMessage.Text = TorchStringTable.Instance.GetString("shop_disconnected");
    popupController._btnOK.Text = TorchStringTable.Instance.GetString("ok");
    popupController._flag = ModalDialogController.MB_OK;
    popupController.Show();
  }
  
  /// <summary>
  /// Default-sized notice shown when gems run short.
  /// </summary>
  public static void ShowNotEnoughGem () {
    ModalDialogController popupController = UIRootController.CreateSimpleModalDialog();
    popupController._btnBackground.Text = TorchStringTable.Instance.GetString("notice");
    popupController._textMessage.Text = TorchStringTable.Instance.GetString("not_enough_gem");
    popupController._btnOK.Text = TorchStringTable.Instance.GetString("ok");
    popupController._flag = ModalDialogController.MB_OK;
    popupController.Show();
  }
  
  /// <summary>
  /// Same layout as ShowNotEnoughGem, keyed to "not_enough_bp".
  /// </summary>
  public static void ShowNotEnoughBP () {
    ModalDialogController popupController = UIRootController.CreateSimpleModalDialog();
    popupController._btnBackground.Text = TorchStringTable.Instance.GetString("notice");
    popupController._textMessage.Text = TorchStringTable.Instance.GetString("not_enough_bp");
    popupController._btnOK.Text = TorchStringTable.Instance.GetString("ok");
    popupController._flag = ModalDialogController.MB_OK;
    popupController.Show();
  }
  
  /// <summary>
  /// Notice that a prerequisite skill is required first.
  /// </summary>
  public static void ShowNeedPrevSkill () {
    ModalDialogController popupController = UIRootController.CreateSimpleModalDialog();
    popupController._btnBackground.Text = TorchStringTable.Instance.GetString("notice");
    popupController._textMessage.Text = TorchStringTable.Instance.GetString("need_prev_skill");
    popupController._btnOK.Text = TorchStringTable.Instance.GetString("ok");
    popupController._flag = ModalDialogController.MB_OK;
    popupController.Show();
  }
  
  /// <summary>
  /// Passes 1.4f as the second argument; BossRaidRankingRewardDialog uses this popup when a request
  /// cannot be sent or gets no answer in time.
  /// </summary>
  public static void ShowRequestFailed() {
    ModalDialogController popupController = UIRootController.CreateSimpleModalDialog(null, 1.4f);
    popupController._btnBackground.Text = TorchStringTable.Instance.GetString("notice");
    popupController._textMessage.Text = TorchStringTable.Instance.GetString("request_failed");
    popupController._btnOK.Text = TorchStringTable.Instance.GetString("ok");
    popupController._flag = ModalDialogController.MB_OK;
    popupController.Show();
  }
  
  /// <summary>
  /// Uses the "error" title where most of its neighbours use "notice".
  /// </summary>
  public static void ShowNotExistItem() {
    ModalDialogController popupController = UIRootController.CreateSimpleModalDialog();
    popupController._btnBackground.Text = TorchStringTable.Instance.GetString("error");
    popupController._textMessage.Text = TorchStringTable.Instance.GetString("not_exist_item");
    popupController._btnOK.Text = TorchStringTable.Instance.GetString("ok");
    popupController._flag = ModalDialogController.MB_OK;
    popupController.Show();
  }
  
  /// <summary>
  /// Tells the player to create a character first.
  /// </summary>
  public static void ShowNoCharacter() {
    ModalDialogController popupController = UIRootController.CreateSimpleModalDialog(null, 1f);
    popupController._btnBackground.Text = TorchStringTable.Instance.GetString("notice");
    popupController._btnOK.Text = TorchStringTable.Instance.GetString("ok");
    popupController._flag = ModalDialogController.MB_OK;
    popupController._textMessage.Text = TorchStringTable.Instance.GetString("create_char_first");
    popupController.Show();
  }
  
  /// <summary>
  /// Notice keyed to "save_data_need_not_restore".
  /// </summary>
  public static void ShowNeedNotRestore() {
    ModalDialogController popupController = UIRootController.CreateSimpleModalDialog(null, 1f);
    popupController._btnBackground.Text = TorchStringTable.Instance.GetString("notice");
    popupController._btnOK.Text = TorchStringTable.Instance.GetString("ok");
    popupController._flag = ModalDialogController.MB_OK;
    popupController._textMessage.Text = TorchStringTable.Instance.GetString("save_data_need_not_restore");
    popupController.Show();
  }
  
  /// <summary>
  /// Notice keyed to "cannot_find_room".
  /// </summary>
  public static void ShowCannotFindRoom() {
    ModalDialogController popupController = UIRootController.CreateSimpleModalDialog(null, 1f);
    popupController._btnBackground.Text = TorchStringTable.Instance.GetString("notice");
    popupController._btnOK.Text = TorchStringTable.Instance.GetString("ok");
    popupController._flag = ModalDialogController.MB_OK;
    popupController._textMessage.Text = TorchStringTable.Instance.GetString("cannot_find_room");
    popupController.Show();
  }
  
  /// <summary>
  /// The message key is "E_VER", looked up directly in the string table.
  /// </summary>
  public static void ShowClientVersionLow() {
    ModalDialogController popupController = UIRootController.CreateSimpleModalDialog(null, 1f);
    popupController._btnBackground.Text = TorchStringTable.Instance.GetString("notice");
    popupController._btnOK.Text = TorchStringTable.Instance.GetString("ok");
    popupController._flag = ModalDialogController.MB_OK;
    popupController._textMessage.Text = TorchStringTable.Instance.GetString("E_VER");
    popupController.Show();
  }
  
  /// <summary>
  /// Plain room-entry refusal with no detail, unlike the two hack-detection variants below.
  /// </summary>
  public static void ShowCannotEnterRoom() {
    ModalDialogController popupController = UIRootController.CreateSimpleModalDialog(null, 1f);
    popupController._btnBackground.Text = TorchStringTable.Instance.GetString("notice");
    popupController._btnOK.Text = TorchStringTable.Instance.GetString("ok");
    popupController._flag = ModalDialogController.MB_OK;
    popupController._textMessage.Text = TorchStringTable.Instance.GetString("cannot_enter_room");
    popupController.Show();
  }
  
  /// <summary>
  /// A hackItemType of 0 shows the "not_equiped" text; otherwise the item's colored name is used.
  /// An unknown type leaves the name empty. A non-empty charName is joined in front with a slash,
  /// so charName "A" with item X gives "A/X".
  /// </summary>
  public static void ShowHackItemDetected(uint hackItemType, string charName = "") {
    string itemName = string.Empty;
    if(hackItemType == 0) {
      itemName = TorchStringTable.Instance.GetString("not_equiped");
    }
    else {
      TorchItemDef.ItemData itemData = PridaRix.JDItemTable.GetItemData((TorchItemDef.ItemType)hackItemType);
      if(itemData != null) {
        itemName = TorchColorTag.ColoredItemName(itemData.grade, itemData.displayName);
      }
    }
    
    // charName defaults to an empty string; the Length check assumes callers never pass null.
    if(charName.Length > 0) {
      itemName = charName + "/" + itemName;
    }
    
    ModalDialogController popupController = UIRootController.CreateSimpleModalDialog(null, 1f);
    popupController._btnBackground.Text = TorchStringTable.Instance.GetString("notice");
    popupController._btnOK.Text = TorchStringTable.Instance.GetString("ok");
    popupController._flag = ModalDialogController.MB_OK;
    popupController._textMessage.Text = string.Format(TorchStringTable.Instance.GetString("cannot_enter_room_by_item"), itemName);
    popupController.Show();
  }
  
  /// <summary>
  /// Values above 1000 are looked up as passive skills at level 1, so 1001 counts as passive and
  /// 1000 as active. Other values are looked up in the selected character's class skill table at
  /// level 1. A missing entry leaves the name empty, and a charName prefix still appears as
  /// "name/".
  /// </summary>
  public static void ShowHackSkillDetected(uint hackSkillType, string charName = "") {
    string skillName = string.Empty;
    if(hackSkillType > 1000) {
      PassiveSkillLevelData passiveLvData = TorchSkillLevelTable.GetPassiveSkillLevelData(hackSkillType, 1);
      if(passiveLvData != null) {
        skillName = TorchStringTable.Instance.GetString("skill") + ": " + TorchStringTable.Instance.GetString(passiveLvData.SkillName);
      }
    }
    else {
      SkillLevelData lvData = TorchSkillLevelTable.GetSkillLevelData((TorchRaceContext.eRaceID)PridaRix.JDGameData.GetSelCharClassType(), hackSkillType, 1);
      if(lvData != null) {
        skillName = TorchStringTable.Instance.GetString("skill") + ": " + TorchStringTable.Instance.GetString(lvData.SkillName);
      }
    }
    
    if(charName.Length > 0) {
      skillName = charName + "/" + skillName;
    }
    
    ModalDialogController popupController = UIRootController.CreateSimpleModalDialog(null, 1f);
    popupController._btnBackground.Text = TorchStringTable.Instance.GetString("notice");
    popupController._btnOK.Text = TorchStringTable.Instance.GetString("ok");
    popupController._flag = ModalDialogController.MB_OK;
    popupController._textMessage.Text = string.Format(TorchStringTable.Instance.GetString("cannot_enter_room_by_skill"), skillName);
    popupController.Show();
  }
  
  /// <summary>
  /// Connection failure notice, created with 1.6f.
  /// </summary>
  public static void ShowConnectionFailed () {
    ModalDialogController popupController = UIRootController.CreateSimpleModalDialog(null, 1.6f);
    popupController._btnBackground.Text = TorchStringTable.Instance.GetString("notice");
    popupController._textMessage.Text = TorchStringTable.Instance.GetString("connect_fail");
    popupController._btnOK.Text = TorchStringTable.Instance.GetString("ok");
    popupController._flag = ModalDialogController.MB_OK;
    popupController.Show();
  }
  
  /// <summary>
  /// Shows an error popup whose message is the string-table entry for errorKey.
  /// </summary>
  public static void ShowCustomError(string errorKey) {
    ModalDialogController popupController = UIRootController.CreateSimpleModalDialog(null, 1.8f);
    popupController._btnBackground.Text = TorchStringTable.Instance.GetString("error");
    popupController._textMessage.Text = TorchStringTable.Instance.GetString(errorKey);
    popupController._btnOK.Text = TorchStringTable.Instance.GetString("ok");
    popupController._flag = ModalDialogController.MB_OK;
    popupController.Show();
  }
  
  /// <summary>
  /// The title is also looked up from titleKey. With isExitGame set, pressing OK quits the
  /// application.
  /// </summary>
  public static void ShowCustomError(string titleKey, string errorKey, bool isExitGame = false) {
    ModalDialogController popupController = UIRootController.CreateSimpleModalDialog(null, 1.8f);
    popupController._btnBackground.Text = TorchStringTable.Instance.GetString(titleKey);
    popupController._textMessage.Text = TorchStringTable.Instance.GetString(errorKey);
    popupController._btnOK.Text = TorchStringTable.Instance.GetString("ok");
    popupController._flag = ModalDialogController.MB_OK;
    if(isExitGame == true) {
      popupController._callbackOK = new ModalDialogController.OnOK(OnExitGame);
    }
    popupController.Show();
  }
  
  /// <summary>
  /// errorMsg is shown as given, with no string-table lookup.
  /// </summary>
  public static void ShowCustomErrorMessage(string errorMsg) {
    ModalDialogController popupController = UIRootController.CreateSimpleModalDialog(null, 1.8f);
    popupController._btnBackground.Text = TorchStringTable.Instance.GetString("error");
    popupController._textMessage.Text = errorMsg;
    popupController._btnOK.Text = TorchStringTable.Instance.GetString("ok");
    popupController._flag = ModalDialogController.MB_OK;
    popupController.Show();
  }
  
  /// <summary>
  /// Notice that the inventory is full.
  /// </summary>
  public static void ShowInvenFull() {
    ModalDialogController popupController = UIRootController.CreateSimpleModalDialog();
    popupController._btnBackground.Text = TorchStringTable.Instance.GetString("notice");
    popupController._flag = ModalDialogController.MB_OK;
    popupController._btnOK.Text = TorchStringTable.Instance.GetString("ok");
    popupController._textMessage.Text = TorchStringTable.Instance.GetString("inven_full");
    popupController.Show();
  }
  
  /// <summary>
  /// Notice that the inventory cannot be extended further.
  /// </summary>
  public static void ShowCannotExtendInven() {
    ModalDialogController popupController = UIRootController.CreateSimpleModalDialog();
    popupController._btnBackground.Text = TorchStringTable.Instance.GetString("notice");
    popupController._flag = ModalDialogController.MB_OK;
    popupController._btnOK.Text = TorchStringTable.Instance.GetString("ok");
    popupController._textMessage.Text = TorchStringTable.Instance.GetString("inven_cannot_extend");
    popupController.Show();
  }
  
  /// <summary>
  /// The listed codes, ERR_NONE included, use the enum name as the string key and add the player's
  /// UUID as a support code. Any other code uses the "login_fail_a" template with the integer
  /// value. ERR_BAN always quits on OK. isExitGame also uninitializes ShopClient before the popup
  /// shows.
  /// </summary>
  public static void ShowLoginError(LoginAns.Error errorCode, bool isExitGame) {
    ModalDialogController popupController = UIRootController.CreateSimpleModalDialog(null, 1.2f);
    
    popupController.FontSize = 28f;
    popupController._btnBackground.Text = TorchStringTable.Instance.GetString("error");
    if(LoginAns.Error.ERR_NONE == errorCode ||
       LoginAns.Error.ERR_SV_BUSY == errorCode ||
       LoginAns.Error.ERR_MISMATCH_VERSION == errorCode ||
       LoginAns.Error.ERR_RESTORE_META == errorCode ||
       LoginAns.Error.ERR_BAN == errorCode ||
       LoginAns.Error.ERR_BAN_TEMPORARY == errorCode ||
       LoginAns.Error.ERR_MEMBER_BEFORE_INVALID_USER == errorCode ||
       LoginAns.Error.ERR_MEMBER_BEFORE_WHITE == errorCode ||
       LoginAns.Error.ERR_MEMBER_BEFORE_BLACK == errorCode
       ) {
      popupController._textMessage.Text = TorchStringTable.Instance.GetString(errorCode.ToString()) + "\n(CS Code: " + PridaRix.JDGameData.GetUUID() + ")";
    }
    else {
      popupController._textMessage.Text = string.Format(TorchStringTable.Instance.GetString("login_fail_a"), (int)errorCode);
    }

    popupController._btnOK.Text = TorchStringTable.Instance.GetString("ok");
    popupController._flag = ModalDialogController.MB_OK;
    if(isExitGame == true || LoginAns.Error.ERR_BAN == errorCode) {
      popupController._callbackOK = new ModalDialogController.OnOK(OnExitGame);
    }
    if(isExitGame == true) {
      ShopClient.Instance.Uninit();
    }
    popupController.Show();
  }
  
  /// <summary>
  /// Notice keyed to "ban_dup_user"; pressing OK always quits the application.
  /// </summary>
  public static void ShowBanNoti() {
    ModalDialogController popupController = UIRootController.CreateSimpleModalDialog(null, 1f);
    popupController._btnBackground.Text = TorchStringTable.Instance.GetString("error");
    popupController._btnOK.Text = TorchStringTable.Instance.GetString("ok");
    popupController._flag = ModalDialogController.MB_OK;
    popupController._textMessage.Text = TorchStringTable.Instance.GetString("ban_dup_user");
    popupController._callbackOK = new ModalDialogController.OnOK(OnExitGame);
    popupController.Show();
  }
  
  /// <summary>
  /// Shared OK callback for the exit paths; the dialog argument is ignored.
  /// </summary>
  private static void OnExitGame(ModalDialogController dialog) {
    UnityEngine.Application.Quit();
  }
}
