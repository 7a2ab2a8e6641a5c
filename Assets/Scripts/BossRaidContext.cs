/*
 * Holds one boss raid session's state in a single scene object that survives scene loads: the
 * server's raid info answer and a table of per-object score records. Callers fill it with Init,
 * AddPlayerRecord and SetPoint, read it through the getters, and reset it with Clear. End chooses
 * between two paths. The timeout path shows a two-second banner and then returns to the main menu.
 * The result path credits the local player's rewards, waits until no mobs remain, and opens the
 * result dialog. The pause and resurrect menus share one common dialog object, created lazily and
 * kept in static fields.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using obritia.Game;
using PridaRix;

public class BossRaidContext : MonoBehaviour {

  /// <summary>
  /// Null until Init and again after Clear; IsInited and GetBossRaidChannelInfo treat null as
  /// having no raid data.
  /// </summary>
  private BossRaidInfoAns _ans;
  /// <summary>
  /// Keyed by objectId, so it holds at most one record per object.
  /// </summary>
  private Dictionary<uint, BossRaidRecord> _records = new Dictionary<uint, BossRaidRecord>();

  private static BossRaidContext _instance = null;
  /// <summary>
  /// Uses the cached instance, then searches the scene, and only if both fail creates a new
  /// GameObject carrying the component and searches again.
  /// </summary>
  public static BossRaidContext Instance {
    get {
      if(_instance == null) {
        _instance = FindObjectOfType(typeof(BossRaidContext)) as BossRaidContext;
        if(_instance == null) {
          GameObject contextObj = new GameObject();
          contextObj.AddComponent("BossRaidContext");
          contextObj.name = "BossRaidContext";
          _instance = FindObjectOfType(typeof(BossRaidContext)) as BossRaidContext;
        }
      }
      return _instance;
    }
  }
  /// <summary>
  /// Each Awake overwrites _instance, so the most recently awakened copy becomes the one Instance
  /// returns.
  /// </summary>
  void Awake () {
    _instance = this;
    
    DontDestroyOnLoad(gameObject);
    DontDestroyOnLoad(this);
  }
  
  void Start () {
  
  }
  
  void OnDestroy() {
  }
  
  public void Init(BossRaidInfoAns ans) {
    _ans = ans;
  }
  /// <summary>
  /// True from a non-null Init until the next Clear.
  /// </summary>
  public bool IsInited() {
    if(_ans == null) return false;
    return true;
  }
  /// <summary>
  /// Resets the answer and every record, but leaves the static dialog objects alone.
  /// </summary>
  public void Clear() {
    _ans = null;
    _records.Clear();
  }
  
  public BossRaidInfoAns GetBossRaidInfo() {
    return _ans;
  }
  
  /// <summary>
  /// Scans the channels in order and returns the first whose stageIndex matches; returns null when
  /// not initialized or when nothing matches.
  /// </summary>
  public BossRaidInfoAns.ChannelItem GetBossRaidChannelInfo(uint stageIndex) {
    if(_ans == null) return null;
    
    foreach(BossRaidInfoAns.ChannelItem channelinfo in _ans.channels) {
      if(channelinfo.stageIndex == stageIndex) {
        return channelinfo;
      }
    }
    return null;
  }
  
  /// <summary>
  /// Works as an upsert: a new objectId is added and an existing one is replaced by the passed
  /// record object.
  /// </summary>
  public void AddPlayerRecord(BossRaidRecord rec) {
    if(!_records.ContainsKey(rec.objectId)) {
      _records.Add(rec.objectId, rec);
    }
    else {
      _records[rec.objectId] = rec;
    }
  }
  
  public void RemovePlayerRecord(uint objectId) {
    _records.Remove(objectId);
  }
  
  /// <summary>
  /// Unknown ids are ignored. The stored record is changed in place, so the dictionary returned by
  /// GetPlayerRecords shows the new point.
  /// </summary>
  public void SetPoint(uint objectId, uint point) {
    if(_records.ContainsKey(objectId)) {
      _records[objectId].point = point;
    }
  }
  
  /// <summary>
  /// The coroutines are started by name, so these strings must match the method names exactly; the
  /// result path gets noti as its single argument.
  /// </summary>
  public void End(BossRaidEndNoti noti) {
    if(noti.timeout) {
      StartCoroutine("Process_BossRaidTimeout");
    }
    else {
      StartCoroutine("Process_ShowBossRaidResult", noti);
    }
  }
  
  /// <summary>
  /// The two-second wait uses the same value passed to Queue, then leaves the raid with the
  /// "bossraid" argument.
  /// </summary>
  IEnumerator Process_BossRaidTimeout() {
    TorchTitleMessage.Instance.Queue(TorchStringTable.Instance.GetString("timeout"), TorchTitleMessage.BackColor.e_Red, 2f);
    yield return new WaitForSeconds(2f);
    MenuManager.BackToMainMenu("bossraid");
  }
  
  /// <summary>
  /// Loaded from Resources on the first result and reused after that.
  /// </summary>
  private static GameObject _bossRaidResultDialogPrefab;
  /// <summary>
  /// Only the reward whose objectId matches the local PC is applied here: BP, experience with the
  /// booster doubling, and gold, followed by a UI refresh and Flush. The loop stops after that one
  /// reward, and the dialog then receives the whole noti.
  /// </summary>
  IEnumerator Process_ShowBossRaidResult(BossRaidEndNoti noti) {
    foreach(BossRaidEndNoti.RewardInfo reward in noti.rewards) {
      Transform pcTr = ObjectManager.Instance.FindObject(reward.objectId);
      if(reward.objectId == ObjectManager.Instance.GetLocalPCObjectId()) {
        TorchPCLocalController localPc = pcTr.GetComponent<TorchPCLocalController>();
        
        JDGameData.BP += reward.bp;
        
        if(BoosterManager.Instance.IsUsingExpBooster()) {
          reward.xp *= 2;   // 경험치 부스터: the result shows it too
        }
        localPc.UpdateExp((int)reward.xp);
        
        JDGameData.Gold += reward.gold;
        if(null != GoldGemBPController.Instance) {
          GoldGemBPController.Instance.UpdateUI();
        }
        JDGameData.Flush();
        if(JDGameData.IsAccountBased()) {
          AutoSaveManager.Instance.Show();
        }
        break;
      }
    }
    
    while(ObjectManager.Instance.GetMobCount() > 0) yield return null;
    
    // Reached only once the mob count is zero; until then the coroutine yields one frame at a
    // time.
    if(null == _bossRaidResultDialogPrefab) {
      _bossRaidResultDialogPrefab = Resources.Load("Dialog_BossRaidResult") as GameObject;
    }
    GameObject dialogObj = Instantiate(_bossRaidResultDialogPrefab) as GameObject;
    
    // Parented to the first UI camera three units in front, and made modal before Show fills it
    // from noti.
    dialogObj.transform.parent = UIManager.instance.uiCameras[0].camera.transform;
    dialogObj.transform.localPosition = Vector3.forward * 3f;
    dialogObj.transform.localRotation = Quaternion.identity;
    UIRootController.ShowLikeModal(dialogObj.transform);
    
    BossRaidResultMenuController dialog = dialogObj.GetComponent<BossRaidResultMenuController>();
    dialog.Show(noti);
  }
  
  private static GameObject _commonDialogPrefab;
  /// <summary>
  /// Shared by ShowPause and ShowResurrect; built once at depth 20 and reused, so both menus live
  /// on the same instance.
  /// </summary>
  private static GameObject _commonDialogObj;
  public void ShowPause(bool isShow) {
    if(null == _commonDialogObj) {
      if(null == _commonDialogPrefab) {
        _commonDialogPrefab = Resources.Load("Dialog_BossRaidCommonMenu") as GameObject;
      }
      _commonDialogObj = Instantiate(_commonDialogPrefab) as GameObject;
      _commonDialogObj.transform.parent = UIManager.instance.uiCameras[0].camera.transform;
      _commonDialogObj.transform.localPosition = Vector3.forward * 20f;
      _commonDialogObj.transform.localRotation = Quaternion.identity;
    }
    
    BossRaidCommonMenuController dialog = _commonDialogObj.GetComponent<BossRaidCommonMenuController>();
    dialog.ShowPauseMenu(isShow);
  }
  
  /// <summary>
  /// Returns the live dictionary, so changes made by the caller affect this context's records.
  /// </summary>
  public Dictionary<uint, BossRaidRecord> GetPlayerRecords() {
    return _records;
  }
  
  public void ShowResurrect() {
    if(null == _commonDialogObj) {
      if(null == _commonDialogPrefab) {
        _commonDialogPrefab = Resources.Load("Dialog_BossRaidCommonMenu") as GameObject;
      }
      _commonDialogObj = Instantiate(_commonDialogPrefab) as GameObject;
      _commonDialogObj.transform.parent = UIManager.instance.uiCameras[0].camera.transform;
      _commonDialogObj.transform.localPosition = Vector3.forward * 20f;
      _commonDialogObj.transform.localRotation = Quaternion.identity;
    }
    
    BossRaidCommonMenuController dialog = _commonDialogObj.GetComponent<BossRaidCommonMenuController>();
    dialog.ShowResurrectMenu();
  }
  
  /// <summary>
  /// Its OK callback reopens the resurrect menu, so each failed request brings the player back to
  /// the resurrect choice.
  /// </summary>
  public void ShowResurrectFail() {
    ModalDialogController popupController = UIRootController.CreateSimpleModalDialog(UIManager.instance.uiCameras[0].camera.transform);
    popupController._btnBackground.Text = TorchStringTable.Instance.GetString("notice");
    popupController._textMessage.Text = TorchStringTable.Instance.GetString("request_failed");
    popupController._btnOK.Text = TorchStringTable.Instance.GetString("ok");
    popupController._flag = ModalDialogController.MB_OK;
    popupController._callbackOK = new ModalDialogController.OnOK(ReShowResurrect);
    popupController.Show();
  }
  
  void ReShowResurrect(ModalDialogController dialog) {
    ShowResurrect();
  }
}
