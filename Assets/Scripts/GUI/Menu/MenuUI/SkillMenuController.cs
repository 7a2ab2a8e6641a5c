/*
 * Drives the skill-learning menu: it binds skill buttons to level data, marks learned and
 * learnable skills, shows details and prices for a tapped skill, and buys levels through the shop
 * server. OnEnable binds every active and BP button to a SkillLevelData by parsing its name, wires
 * tap handlers, opens the active tab and marks learned levels; the tab handlers then switch panels
 * and move the shared selection circle. A tap stores the button in _selectedSkillBtn and fills the
 * text and price widgets. The buy handlers check locally, then Process_BuySkillServer sends the
 * request and polls for the answer that OnMessage_BuySkillAns stores, and postProcessLearnSkill
 * updates save data and marks. Static checks read only save data and tables and decide the "new"
 * mark on each tab.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using obritia.Game;

public class SkillMenuController : MonoBehaviour
{
	/// <summary>
	/// Inspector-set link between a passive skill index and its button; findSkillIndexByButton and
	/// findButtonBySkillIndex search these pairs linearly in both directions, and the first match
	/// wins.
	/// </summary>
	[System.Serializable]
	public class PassiveSkillButtonPair
	{
		public int _skillIndex;
		public UIButton _button;
	}

	public PassiveSkillButtonPair[]	_passiveSkillButtonPairs;
	
	public SpriteText _skillDesc;
	public SpriteText _skillDetail;
	public SpriteText _reqLevel;

	public UIButton _btnBuyGold;
	public PriceController _priceGold;

	public UIButton _btnBuyGem;
	public PriceController _priceGem;

	public UIButton _btnTabActive;
	public UIButton _btnTabBP;
	public UIButton _btnTabPassive;
	public UIButton _btnTabRelocation;

	public GameObject _panelActive;
	public GameObject _panelBP;
	public GameObject _panelPassive;
	public GameObject _panelRelocation;

	public GameObject _activeSkillTitle_Archer;
	public GameObject _bpSkillTitle_Archer;
	public GameObject _activeSkillTitle_Berserker;
	public GameObject _bpSkillTitle_Berserker;
	public GameObject _activeSkillTitle_Sorceress;
	public GameObject _bpSkillTitle_Sorceress;

	public SpriteText _passiveTextCategory1;
	public SpriteText _passiveTextCategory2;
	public SpriteText _passiveTextCategory3;

	public GameObject _activeSkillButtons;
	public GameObject _activeBPSkillButtons;
	public GameObject _passiveSkillButtons;

	public SkillRelocationDialog _skillRelocationDialog;

	/// <summary>
	/// Keyed by skillIndex * 10 + skillLevel, decoded from each button's name in bindActiveSkills
	/// and rebuilt from scratch on each bind; buttons under _activeBPSkillButtons go into _bpskills
	/// instead.
	/// </summary>
	public Dictionary<uint, UIButton> _skills = new Dictionary<uint, UIButton>();
	public Dictionary<uint, UIButton> _bpskills = new Dictionary<uint, UIButton>();

	/// <summary>
	/// Learned levels get _activeLearned and unlearned ones _activeNotLearned; MarkAsLearned and
	/// showExclamationMark also switch buttons to the learned material.
	/// </summary>
	public Material _activeNotLearned;
	public Material _activeLearned;

	public GameObject _exclamationMarkPrefab;

	/// <summary>
	/// Set in Awake, so the instance that woke last is the one returned.
	/// </summary>
	private static SkillMenuController _instance = null;
	public static SkillMenuController Instance
	{
		get
		{
			return _instance;
		}
	}
	
	void Awake()
	{
		_instance = this;
	}

	/// <summary>
	/// Button of the last tap on any skill list; learnSkill and the purchase coroutine read its
	/// Data, so it must be set before a buy handler runs.
	/// </summary>
	private UIButton            _selectedSkillBtn;
	/// <summary>
	/// Both false means the passive list; OnSkillRelocation does not touch these flags, so they
	/// keep the tab shown before it.
	/// </summary>
	private bool _isActiveSkillTab = true;
	private bool _isBPActiveSkillTab = false;
	
	/// <summary>
	/// Every exclamation mark created by showExclamationMark, kept so OnDisable can destroy them;
	/// deleteExclamationMark removes entries as it destroys them.
	/// </summary>
	private List<GameObject> _tempMarkList = new List<GameObject>();
	
	/// <summary>
	/// Local offsets of a newly created mark relative to its active or passive button.
	/// </summary>
	private Vector3 _tempActiveExclamationMarkPos = new Vector3(-27.00f, 24.00f, -0.2f);
	private Vector3 _tempPassiveExclamationMarkPos = new Vector3(-46.82727f, 37.79308f, -0.2f);
	
	/// <summary>
	/// The UI_Emphas_Circle child of whichever panel a tab handler showed last; tap handlers move
	/// it over the tapped button.
	/// </summary>
	private Transform _selectCircleAnim;
		
	void OnEnable()
	{
		// Lets every child with a PositionOnScreen method lay itself out before anything is shown.
		gameObject.transform.BroadcastMessage("PositionOnScreen", SendMessageOptions.DontRequireReceiver);

		_btnTabActive.Text = TorchStringTable.Instance.GetString("active");
		_btnTabPassive.Text = TorchStringTable.Instance.GetString("passive");
		_btnTabRelocation.Text = TorchStringTable.Instance.GetString("relocation");
		_btnTabBP.Text = TorchStringTable.Instance.GetString("active_ext");

		_btnBuyGold.Text = TorchStringTable.Instance.GetString("learn");
		_btnBuyGem.Text = TorchStringTable.Instance.GetString("learn");
		
		MenuManager.Instance.Toggle3DBackGround( false );
		MenuManager.Instance.HideLocalPC();
		MenuManager.Instance.ShowMenuButtons( false );
		MenuManager.Instance.ShowChatButton( false );
		
		_skillDesc.Text = string.Empty;
		_skillDetail.Text = string.Empty;
		_reqLevel.Text = string.Empty;
		
		// Cleared so a buy press before any tap makes learnSkill return at once.
		_selectedSkillBtn = null;

		_activeSkillTitle_Archer.SetActiveRecursively(false);
		_bpSkillTitle_Archer.SetActiveRecursively(false);
		_activeSkillTitle_Berserker.SetActiveRecursively(false);
		_bpSkillTitle_Berserker.SetActiveRecursively(false);
		_activeSkillTitle_Sorceress.SetActiveRecursively(false);
		_bpSkillTitle_Sorceress.SetActiveRecursively(false);

		// Order matters: binding fills _skills and _bpskills, which MarkLearnedSkills and
		// setInputDelegate read, and OnActiveSkillTab picks the selection circle that the tap
		// handlers move.
		BindSkillButtonWithSkillLevelData();

		OnActiveSkillTab();

		MarkLearnedSkills();

		MenuManager.Instance.ShowGoldAndGemUI(true);
		MenuManager.Instance.UpdateUI_Gem();
		MenuManager.Instance.UpdateUI_Gold();
		
		setInputDelegate();
		
		updateExclamationMarkOfTabs();
		
		// All four circles start hidden, including the one OnActiveSkillTab just chose, so nothing
		// is highlighted until a tap.
		UnityUtil.FindChild(_panelActive.transform, "UI_Emphas_Circle").gameObject.SetActiveRecursively(false);
		UnityUtil.FindChild(_panelBP.transform, "UI_Emphas_Circle").gameObject.SetActiveRecursively(false);
		UnityUtil.FindChild(_panelPassive.transform, "UI_Emphas_Circle").gameObject.SetActiveRecursively(false);
		UnityUtil.FindChild(_panelRelocation.transform, "UI_Emphas_Circle").gameObject.SetActiveRecursively(false);
	}
	
	void OnDisable()
	{
		// gameObject.active is the object's own flag; when it is already false the cleanup below
		// is skipped.
		if(gameObject.active == false)
			return;
		
		ClearSkillButtons();
		
		MenuManager.Instance.ShowGoldAndGemUI( false );
		
		MenuManager.Instance.ShowMenuButtons( true );
		
		// Marks are detached before Destroy because Unity destroys at the end of the frame, and an
		// attached mark could still be found by FindChild until then.
		foreach(GameObject mark in _tempMarkList)
		{
			if(null == mark)
				continue;
			
			mark.transform.parent = null;
			Destroy(mark);
		}
		
		_tempMarkList.Clear();
	}

	void OnDestroy()
	{
		if(gameObject.active == false)
			return;

		// Purchases recorded while offline are pushed to the shop server when the menu is
		// destroyed, only if any exist.
		if( PridaRix.JDGameData.GetOfflinePurchaseRecords().Count > 0 )
		{
			TorchLogger.Log( "[SYNC] send skill sync packet to server" );
			ShopClient.Instance.SendOfflineRecordsSync();
		}
	}
	
	/// <summary>
	/// Shows the UI_NewAnim child of each tab button when that tab has something to act on: a
	/// learnable active or BP level, a learnable passive level, or skills flagged for relocation.
	/// The OR of the four is stored in JDGameData.DirtySkill.
	/// </summary>
	public void updateExclamationMarkOfTabs()
	{
		bool isShowActiveMark = CheckNotLearnedRest_Active(false);
		Transform newAnimTr = UnityUtil.FindChild(_btnTabActive.transform, "UI_NewAnim");
		newAnimTr.gameObject.SetActiveRecursively(isShowActiveMark);
		
		bool isShowBPMark = CheckNotLearnedRest_Active(true);
		newAnimTr = UnityUtil.FindChild(_btnTabBP.transform, "UI_NewAnim");
		newAnimTr.gameObject.SetActiveRecursively(isShowBPMark);

		bool isShowPassiveMark = CheckNotLearnedRest_Passive();
		newAnimTr = UnityUtil.FindChild(_btnTabPassive.transform, "UI_NewAnim");
		newAnimTr.gameObject.SetActiveRecursively(isShowPassiveMark);

		bool isShowRelocMark = PridaRix.JDGameData.GetSelectedCharData().relocDirtySkills.Count > 0 ? true : false;
		newAnimTr = UnityUtil.FindChild(_btnTabRelocation.transform, "UI_NewAnim");
		newAnimTr.gameObject.SetActiveRecursively(isShowRelocMark);
		
		PridaRix.JDGameData.DirtySkill = isShowActiveMark || isShowBPMark || isShowPassiveMark || isShowRelocMark;
	}
	
	/// <summary>
	/// Must run after bindActiveSkills, since it only wires buttons already in the two
	/// dictionaries; passive buttons come from the inspector array.
	/// </summary>
	void setInputDelegate()
	{
		foreach(KeyValuePair<uint, UIButton> pair in _skills)
		{
			UIButton btn = pair.Value;
			btn.SetInputDelegate( OnActiveSkillButtonClicked );
		}

		foreach(KeyValuePair<uint, UIButton> pair in _bpskills)
		{
			UIButton btn = pair.Value;
			btn.SetInputDelegate( OnActiveBPSkillButtonClicked );
		}

		foreach(PassiveSkillButtonPair pair in _passiveSkillButtonPairs)
		{
			pair._button.SetInputDelegate( OnPassiveSkillButtonClicked );
		}
	}
	

	/// <summary>
	/// Strips the blue color tag from each active button's text when the menu closes.
	/// </summary>
	void clearActiveSkills()
	{
		foreach(KeyValuePair<uint, UIButton> pair in _skills)
		{
			UIButton btn = pair.Value;
			// delete gage texts
			btn.Text = btn.Text.Replace("[#0000FF]", string.Empty);
		}
	}
	
	void clearBPActiveSkills()
	{
		foreach(KeyValuePair<uint, UIButton> pair in _bpskills)
		{
			UIButton btn = pair.Value;
			// delete gage texts
			btn.Text = btn.Text.Replace("[#0000FF]", string.Empty);
		}
	}

	void clearPassiveSkills()
	{
	}
	
	void ClearSkillButtons()
	{
		clearActiveSkills();
		clearBPActiveSkills();
		clearPassiveSkills();
	}
	
	/// <summary>
	/// Rebinds every button under both active containers. A button named Btn_Skill123 loses its
	/// first nine characters, "Btn_Skill", leaving 123, which gives skill index 12 and level 3;
	/// levels therefore have to be one digit. Each button's Data gets the table entry for the
	/// character's race, and the material and mark follow the saved level: a level is learned when
	/// at or below it, and only the single next level gets a mark once the player's level reaches
	/// its PCLevelCap.
	/// </summary>
	void bindActiveSkills()
	{
		_skills.Clear();
		_bpskills.Clear();

		TorchRaceContext.eRaceID raceID = (TorchRaceContext.eRaceID)PridaRix.JDGameData.GetSelCharClassType();
		
		GameObject[] skillButtonObj = new GameObject[] { _activeSkillButtons, _activeBPSkillButtons };
		
		for(int skillButtonObjIndex = 0; skillButtonObjIndex < skillButtonObj.Length; ++skillButtonObjIndex)
		{
			int numChild = skillButtonObj[skillButtonObjIndex].transform.GetChildCount();
			for(int i = 0; i < numChild; ++i)
			{
				UIButton button = skillButtonObj[skillButtonObjIndex].transform.GetChild(i).GetComponent<UIButton>();

				string keyText = button.transform.name.Remove(0, 9);
				
				uint key = uint.Parse(keyText);
				uint skillIndex = key / 10u;
				uint skillLevel = key % 10u;
				
				SkillLevelData skillLevelData = TorchSkillLevelTable.GetSkillLevelData(raceID, skillIndex, skillLevel);
				
				button.Data = skillLevelData;
				
				if(skillButtonObjIndex == 0)
				{	
					// Two buttons with the same number would make Dictionary.Add throw.
					_skills.Add(key, button);
				}
				else
				{
					_bpskills.Add(key, button);
				}
				
				JDSaveData_v1.PerSkillInfo skillInfo = PridaRix.JDGameData.GetSelCharSkill(skillIndex);
				// No saved entry means nothing learned, so only level 1 can be marked.
				if(null == skillInfo)
				{
					button.SetMaterial(_activeNotLearned);
					
					if(null != skillLevelData 
						&& skillLevelData.SkillLevel == 1
						&& skillLevelData.PCLevelCap <= PridaRix.JDGameData.Level)
					{
						showExclamationMark(button.transform, true, true);
					}
					
					continue;
				}

				// Example: saved level 2 makes buttons 1 and 2 learned, and button 3 is marked if
				// its PCLevelCap is at most the player's level.
				if(skillLevel <= skillInfo.skillLevel)
				{
					button.SetMaterial(_activeLearned);
				}
				else
				{
					button.SetMaterial(_activeNotLearned);
					
					if(null != skillLevelData 
						&& skillLevelData.SkillLevel == skillInfo.skillLevel + 1
						&& skillLevelData.PCLevelCap <= PridaRix.JDGameData.Level)
					{
						showExclamationMark(button.transform, true, true);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Finds or creates the UI_NewAnim child of a button and sets it shown or hidden; a created
	/// mark is placed at the active or passive offset and recorded in _tempMarkList. For active
	/// buttons it also switches to the learned material and attaches, once, a "cap" child built
	/// from the UI_SkillDisableCap resource at local z -0.1 on the static UI layer.
	/// </summary>
	public void showExclamationMark(Transform buttonObj, bool isActiveButton, bool isShow)
	{
		Transform newAnimTr = UnityUtil.FindChild(buttonObj, "UI_NewAnim");
		if(null == newAnimTr)
		{
			GameObject newObj = Instantiate( _exclamationMarkPrefab ) as GameObject;
			newObj.transform.parent = buttonObj;
			if(isActiveButton == true)
			{
				newObj.transform.localPosition = _tempActiveExclamationMarkPos;
			}
			else
			{
				newObj.transform.localPosition = _tempPassiveExclamationMarkPos;
			}
			
			newObj.transform.localRotation = Quaternion.identity;
			newObj.name = "UI_NewAnim";
			_tempMarkList.Add(newObj);
			
			newAnimTr = newObj.transform;
		}
		
		newAnimTr.gameObject.SetActiveRecursively(isShow);
		
		// 잠금 표시 붙여주기.........
		if(isActiveButton == true)
		{
			UIButton btn = buttonObj.GetComponent<UIButton>();
            btn.SetMaterial(_activeLearned);
            
			Transform capTr = UnityUtil.FindChild(btn.transform, "cap");
			if(null == capTr)
			{
				// Loaded from Resources on first need and kept in the static field for later
				// calls.
				if(null == _disableCapPrefab)
				{
					_disableCapPrefab = Resources.Load("UI_SkillDisableCap") as GameObject;
				}
				
				GameObject newCapObj = Instantiate( _disableCapPrefab ) as GameObject;
				newCapObj.transform.parent = buttonObj;
				newCapObj.transform.localPosition = Vector3.forward * -0.1f;
				newCapObj.transform.localRotation = Quaternion.identity;
				newCapObj.transform.name = "cap";
				newCapObj.layer = TorchCharacterController.uiStaticLayer;
			}
		}
	}
	
	/// <summary>
	/// Destroys a button's mark and drops it from _tempMarkList, and on the active or BP tab also
	/// destroys its "cap" child.
	/// </summary>
	public void deleteExclamationMark(Transform buttonObj)
	{
		Transform newAnimTr = UnityUtil.FindChild(buttonObj, "UI_NewAnim");
		if(null != newAnimTr)
		{		
			_tempMarkList.Remove(newAnimTr.gameObject);
			Destroy(newAnimTr.gameObject);
		}
		
		// 잠금 표시 제거해주기.........
		if(_isActiveSkillTab == true || _isBPActiveSkillTab == true)
		{
			Transform capTr = UnityUtil.FindChild(buttonObj, "cap");
			if(null != capTr)
			{	
				Destroy(capTr.gameObject);
			}
		}
	}
	
	/// <summary>
	/// For each passive pair, sets the Btn_Gage child to the saved level over ten, so level 3
	/// truncates to 0.3 and an unlearned skill to 0. A mark is created, hidden, when the next
	/// level, or level 1 of an unlearned skill, is within the player's level.
	/// </summary>
	void bindPassiveSkills()
	{
		foreach(PassiveSkillButtonPair pair in _passiveSkillButtonPairs)
		{
			uint skillLevel = 0;

			PassiveSkillLevelData firstLevelData = TorchSkillLevelTable.GetPassiveSkillLevelData((uint)pair._skillIndex, 1);
			if(null != firstLevelData)
			{
			}
			
			JDSaveData_v1.PerSkillInfo skillInfo = PridaRix.JDGameData.GetSelCharSkill((uint)pair._skillIndex);
			
			if(null == skillInfo)
			{
				PassiveSkillLevelData data = firstLevelData;
				if(null != data
					&& data.SkillLevel == 1
					&& data.PCLevelCap <= PridaRix.JDGameData.Level)
				{
					showExclamationMark(pair._button.transform, false, false);
				}
			}
			else
			{
				skillLevel = skillInfo.skillLevel;
				
				PassiveSkillLevelData nextSkillLevelData = TorchSkillLevelTable.GetPassiveSkillLevelData((uint)pair._skillIndex, skillLevel + 1);
				if(null != nextSkillLevelData 
					&& nextSkillLevelData.PCLevelCap <= PridaRix.JDGameData.Level)
				{
					showExclamationMark(pair._button.transform, false, false);
				}
			}
			
			// Every passive button needs a Btn_Gage child; without one this line throws.
			Transform gageTr = pair._button.transform.FindChild("Btn_Gage");
			UIButton gageButton = gageTr.GetComponent<UIButton>();
			gageButton.TruncateTop((float)skillLevel / 10.0f);
		}
	}

	void BindSkillButtonWithSkillLevelData()
	{
		bindActiveSkills();
		bindPassiveSkills();
	}
	
	/// <summary>
	/// Walks the selected character's saved skills; indexes above 1000 are passive and looked up in
	/// the passive table, others in the race's active table. Entries without a table row are
	/// skipped.
	/// </summary>
	void MarkLearnedSkills()
	{
		JDSaveData_v1.PerCharData charData = PridaRix.JDGameData.GetSelectedCharData();
		foreach(JDSaveData_v1.PerSkillInfo info in charData.skills)
		{
			SkillLevelDataBase skillInfo = null;
			if(info.skillIndex > 1000)
			{
				skillInfo = TorchSkillLevelTable.GetPassiveSkillLevelData(info.skillIndex, info.skillLevel);
			}
			else
			{
				skillInfo = TorchSkillLevelTable.GetSkillLevelData((TorchRaceContext.eRaceID)PridaRix.JDGameData.GetSelCharClassType(), info.skillIndex, info.skillLevel);
			}
			
			
			if(null != skillInfo)
			{
				MarkAsLearned((uint)skillInfo.SkillIndex, info.skillLevel);
			}
		}
	}
	
	/// <summary>
	/// Same encoding as the button names: index 12, level 3 gives 123.
	/// </summary>
	uint makeKey(uint skillIndex, uint skillLevel)
	{
		return (skillIndex * 10 + skillLevel);
	}
	
	/// <summary>
	/// Passive skills only resize their gauge to level over ten; for active skills every level from
	/// 1 up to skillLevel is switched to the learned material in whichever dictionary holds the
	/// key. Example: index 4, level 2 touches keys 41 and 42.
	/// </summary>
	void MarkAsLearned(uint skillIndex, uint skillLevel)
	{
		if(skillIndex > 1000)
		{
			UIButton skillButton = findButtonBySkillIndex((int)skillIndex);
			if(null != skillButton)
			{
				Transform gageTr = skillButton.transform.FindChild("Btn_Gage");
				UIButton gageButton = gageTr.GetComponent<UIButton>();
				gageButton.TruncateTop((float)skillLevel / 10.0f);
			}
		}
		else
		{
			for(uint i=1; i<=skillLevel; ++i)
			{
				uint key = makeKey(skillIndex, i);
				if(_skills.ContainsKey(key) == true)
				{
					UIButton btn = _skills[key];
					btn.SetMaterial(_activeLearned);
					
				}
				else if(_bpskills.ContainsKey(key) == true)
				{
					UIButton btn = _bpskills[key];
					btn.SetMaterial(_activeLearned);
					
				}
			}
		}
	}
	
	/// <summary>
	/// Builds "Lv.N: " plus the localized Description + "_desc" format filled with values chosen by
	/// passive skill index. Per-mille fields show as a one-decimal percent by dividing by 10, so
	/// 125 becomes 12.5; skill 1007 divides by 100, so 150 becomes 1.5. An unlisted index leaves
	/// just the level prefix, and non-passive data gives an empty string.
	/// </summary>
	string getPassiveSkillDesc(SkillLevelDataBase levelData)
	{
		PassiveSkillLevelData data = levelData as PassiveSkillLevelData;
		if(null == data)
			return string.Empty;
		
		string retStr = "Lv." + data.SkillLevel.ToString() + ": ";
		string descStr = string.Empty;
		
		switch( data.SkillIndex )
		{
		case 1001:
			descStr = string.Format( TorchStringTable.Instance.GetString( data.Description + "_desc"), data.DecRageReqCount, data.AddRageDuration );
			break;
		
		case 1002:
			descStr = string.Format( TorchStringTable.Instance.GetString( data.Description + "_desc"), ((float)data.CritDmg1000 / 10.0f).ToString("0.0") );
			break;
		
		case 1003:
			descStr = string.Format( TorchStringTable.Instance.GetString( data.Description + "_desc"), ((float)data.CritPer1000 / 10.0f).ToString("0.0")  );
			break;

		
		case 1004:
			descStr = string.Format( TorchStringTable.Instance.GetString( data.Description + "_desc"), data.AddHp );
			break;
		
		case 1005:
			descStr = string.Format( TorchStringTable.Instance.GetString( data.Description + "_desc"), data.AddMp );
			break;

		
		case 1006:
			descStr = string.Format( TorchStringTable.Instance.GetString( data.Description + "_desc"), ((float)data.DodgePer1000 / 10.0f).ToString("0.0") );
			break;
		
		case 1007:
			descStr = string.Format( TorchStringTable.Instance.GetString( data.Description + "_desc"), ((float)data.MpRegenPer1000 / 100.0f).ToString("0.0") );
			break;

		case 1008:
			descStr = string.Format( TorchStringTable.Instance.GetString( data.Description + "_desc"), ((float)data.AttackPer1000 / 10.0f).ToString("0.0") );
			break;
		
		case 1009:
			descStr = string.Format( TorchStringTable.Instance.GetString( data.Description + "_desc"), ((float)data.ResistPer1000 / 10.0f).ToString("0.0") );
			break;
		
		case 1010:
			descStr = string.Format( TorchStringTable.Instance.GetString( data.Description + "_desc"), ((float)data.PotionPer1000 / 10.0f).ToString("0.0") );
			break;

		case 1011:
			descStr = string.Format( TorchStringTable.Instance.GetString( data.Description + "_desc"), ((float)data.AddGoldPer1000 / 10.0f).ToString("0.0") );
			break;
		
		case 1012:
			descStr = string.Format( TorchStringTable.Instance.GetString( data.Description + "_desc"), ((float)data.ArmorPer1000 / 10.0f).ToString("0.0") );
			break;		
		}
		
		retStr = retStr + descStr;
		
		return retStr;
	}

	/// <summary>
	/// Fills the name, detail and required-level texts, sets prices and buy buttons, and returns
	/// the level the buy buttons would purchase, or null. On the passive tab skillLevel is the
	/// saved level: the detail shows current and next level, the title comes from whichever exists
	/// first, and the next level is returned, null at the maximum. On the active and BP tabs
	/// skillLevel is the tapped button's own level and that level is returned, or null with empty
	/// texts when the table has none.
	/// </summary>
	SkillLevelDataBase UpdateUI_SkillButtonClicked(uint skillIndex, uint skillLevel)
	{
		SkillLevelDataBase nextData = null;

		_skillDesc.Text = string.Empty;
		_skillDetail.Text = string.Empty;
		_reqLevel.Text = string.Empty;
		
		if(_isActiveSkillTab == false && _isBPActiveSkillTab == false)
		{
			string passiveSkillTitle = null;
			
			PassiveSkillLevelData data1 = TorchSkillLevelTable.GetPassiveSkillLevelData(skillIndex, 1);
			if(null != data1)
			{
				_skillDesc.Text = TorchStringTable.Instance.GetString(data1.SkillName);
			}
			
			PassiveSkillLevelData data = TorchSkillLevelTable.GetPassiveSkillLevelData(skillIndex, skillLevel);
			if(null != data)
			{
				_skillDetail.Text = TorchStringTable.Instance.GetString("now_level") + " " + getPassiveSkillDesc(data);
				passiveSkillTitle = TorchStringTable.Instance.GetString(data.Description + "_title");
			}
			
			
			nextData = TorchSkillLevelTable.GetPassiveSkillLevelData(skillIndex, skillLevel + 1);
			if(null != nextData)
			{
				if(null != data)
					_skillDetail.Text += "\r\n";
				
				_skillDetail.Text += TorchStringTable.Instance.GetString("next_level") + " " + getPassiveSkillDesc(nextData);
				
				if(null == passiveSkillTitle)
					passiveSkillTitle = TorchStringTable.Instance.GetString(nextData.Description + "_title");
				
				_reqLevel.Text = TorchStringTable.Instance.GetString("levelcap") + " " + nextData.PCLevelCap.ToString();
			}
			
			// The title goes above the level lines with a grey color tag and a blank line; if
			// neither level exists the title is null and only the tag and breaks remain.
			_skillDetail.Text = "[#B9C2C0]" + passiveSkillTitle + "\r\n\r\n" + _skillDetail.Text;
		}
		else
		{
			nextData = TorchSkillLevelTable.GetSkillLevelData( 
			                                                  (TorchRaceContext.eRaceID)PridaRix.JDGameData.GetSelCharClassType(), 
			                                                  skillIndex, 
			                                                  skillLevel);
			
			if(null == nextData)
				return null;
			
			_skillDesc.Text = TorchStringTable.Instance.GetString(nextData.SkillName) + " Lv." + nextData.SkillLevel.ToString();
			_skillDetail.Text = TorchStringTable.Instance.GetString(nextData.Description);
			_reqLevel.Text = TorchStringTable.Instance.GetString("levelcap") + " " + nextData.PCLevelCap.ToString();
		}

		// Buying is allowed only for the level right after the saved one. Gold or BP also needs
		// the player's level to reach PCLevelCap, while gem does not: with saved level 2, a tapped
		// level 3 capped at 20 and player level 15 enables only the gem button. Learned levels and
		// levels two or more ahead disable both.
		bool canBuyGoldOrBP = true;
		bool canBuyGem = true;

		if(null == nextData)
		{
			canBuyGoldOrBP = false;
			canBuyGem = false;
			
			_priceGold.gameObject.SetActiveRecursively(false);
			_priceGem.gameObject.SetActiveRecursively(false);
		}
		else
		{
			uint skillLevelIsLearning = 0;
			JDSaveData_v1.PerSkillInfo info = PridaRix.JDGameData.GetSelCharSkill(skillIndex);
			if(null != info)
				skillLevelIsLearning = info.skillLevel;
			
			if(nextData.SkillLevel <= skillLevelIsLearning)
			{
				canBuyGoldOrBP = false;
				canBuyGem = false;
			}
			else if(nextData.SkillLevel == skillLevelIsLearning + 1)
			{
				if(nextData.PCLevelCap <= PridaRix.JDGameData.Level)
				{
					canBuyGoldOrBP = true;
					canBuyGem = true;
				}
				else
				{
					canBuyGoldOrBP = false;
					canBuyGem = true;
				}
			}
			else
			{
				canBuyGoldOrBP = false;
				canBuyGem = false;
			}

			// A level whose gold or BP price is zero can only be bought with gems; the BP tab flag
			// picks which price applies.
			if(_isBPActiveSkillTab == true)
			{
				if(true == canBuyGoldOrBP && nextData.BP == 0)
				{
					canBuyGoldOrBP = false;
					canBuyGem = true;
				}
			}
			else
			{
				if(true == canBuyGoldOrBP && nextData.Gold == 0)
				{
					canBuyGoldOrBP = false;
					canBuyGem = true;
				}
			}
			
			_priceGold.gameObject.SetActiveRecursively(true);
			_priceGem.gameObject.SetActiveRecursively(true);
			
			if(_isBPActiveSkillTab == true)
			{
				_priceGold.SetPrice_BP((uint)nextData.BP);
			}
			else
			{
				_priceGold.SetPrice_Gold((uint)nextData.Gold);
			}
			
			_priceGem.SetPrice_Gem((uint)nextData.Gem);
		}
		
		// enableBuyButtons hides each price widget whose button ends up disabled, after both were
		// shown above.
		enableBuyButtons(canBuyGoldOrBP, canBuyGem);
		
		return nextData;
	}


	/// <summary>
	/// Only taps count. The tapped button is found in _skills by reference, its key decoded back
	/// into index and level, and the selection circle is placed one unit along -Z from it.
	/// </summary>
	void OnActiveSkillButtonClicked(ref POINTER_INFO ptr)
	{
		if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP) return;

		_selectedSkillBtn = (UIButton)ptr.targetObj;
		
		foreach(KeyValuePair<uint, UIButton> pair in _skills)
		{
			UIButton button = pair.Value;
			if( _selectedSkillBtn == button)
			{
				uint skillIndex = pair.Key / 10;
				uint skillLevel = pair.Key % 10;
				
				UpdateUI_SkillButtonClicked(skillIndex, skillLevel);

				_selectCircleAnim.position = _selectedSkillBtn.transform.position - Vector3.forward;
				_selectCircleAnim.localRotation = Quaternion.identity;

				_selectCircleAnim.gameObject.SetActiveRecursively(true);
								
				break;
			}
		}
	}

	/// <summary>
	/// Same as the active handler but searches _bpskills and moves the circle only when the tapped
	/// level exists in the table.
	/// </summary>
	void OnActiveBPSkillButtonClicked(ref POINTER_INFO ptr)
	{
		
		if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP) return;
		
		_selectedSkillBtn = (UIButton)ptr.targetObj;
		
		foreach(KeyValuePair<uint, UIButton> pair in _bpskills)
		{
			UIButton button = pair.Value;
			if( _selectedSkillBtn == button)
			{
				uint skillIndex = pair.Key / 10;
				uint skillLevel = pair.Key % 10;
				
				SkillLevelDataBase retData = UpdateUI_SkillButtonClicked(skillIndex, skillLevel);
				
				if(retData != null)
				{
					_selectCircleAnim.position = _selectedSkillBtn.transform.position - Vector3.forward;
					_selectCircleAnim.localRotation = Quaternion.identity;
					
					_selectCircleAnim.gameObject.SetActiveRecursively(true);
				}
				
				break;
			}
		}
	}
	
	/// <summary>
	/// Sets each buy button to NORMAL or DISABLED; a disabled button's price widget is hidden, an
	/// enabled one is left as it is.
	/// </summary>
	void enableBuyButtons(bool canBuyGoldOrBP, bool canBuyGem)
	{
		_btnBuyGold.SetControlState(canBuyGoldOrBP == true ? UIButton.CONTROL_STATE.NORMAL : UIButton.CONTROL_STATE.DISABLED);
		if(canBuyGoldOrBP == false)
		{
			_priceGold.gameObject.SetActiveRecursively(false);
		}

		_btnBuyGem.SetControlState(canBuyGem == true ? UIButton.CONTROL_STATE.NORMAL : UIButton.CONTROL_STATE.DISABLED);
		if(canBuyGem == false)
		{
			_priceGem.gameObject.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Both buy handlers go through learnSkill; only the payment type differs.
	/// </summary>
	void OnBuyByGold()
	{
		learnSkill( false );
	}
	
	void OnBuyByGem()
	{
		learnSkill( true );
	}
	
	/// <summary>
	/// After a first level is learned, looks for another learned skill of the same SkillGroup in
	/// both dictionaries; if one exists the new skill index is added to relocDirtySkills and the
	/// save is marked dirty, which lights the relocation tab mark. Buttons whose skill is not
	/// learned are skipped.
	/// </summary>
	void checkRelocationDirty(SkillLevelDataBase levelData)
	{
		SkillLevelData learnedData = levelData as SkillLevelData;
		if(null == learnedData)
			return;
		
		Dictionary<uint, UIButton>[] dics =
		{
			_skills,
			_bpskills
		};
		
		for(int i=0; i<dics.Length; ++i)
		{
			foreach(KeyValuePair<uint, UIButton> pair in dics[i])
			{
				UIButton btn = pair.Value;
				SkillLevelData data = (SkillLevelData)btn.Data;
				if(null != data)
				{
					JDSaveData_v1.PerSkillInfo skillInfo = PridaRix.JDGameData.GetSelCharSkill((uint)data.SkillIndex);
					
					if(skillInfo == null)
					{
						continue;
					}
					
					if(data.SkillIndex != learnedData.SkillIndex
					   && data.SkillGroup == learnedData.SkillGroup)
					{
						PridaRix.JDGameData.GetSelectedCharData().relocDirtySkills.Add((uint)learnedData.SkillIndex);
						PridaRix.JDGameData.SetDirty();
						
						// break ends the scan of the current dictionary only; the other dictionary
						// is still scanned.
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Local checks before contacting the server, each returning early: a selected button with
	/// data, the previous level saved for levels above 1, and for gold or BP a non-zero price, the
	/// level cap and enough currency. Gem purchases check only the gem balance. Shortages open an
	/// OK-only modal dialog; prerequisite and level messages go into the name text instead.
	/// </summary>
	void learnSkill(bool isGem)
	{
		if(null == _selectedSkillBtn)
			return;
		
		SkillLevelDataBase levelData = (SkillLevelDataBase) _selectedSkillBtn.Data;
		if(null == levelData)
			return;
			
		
		// check prev skill
		if(levelData.SkillLevel > 1)
		{
			JDSaveData_v1.PerSkillInfo info = PridaRix.JDGameData.GetSelCharSkill((uint)levelData.SkillIndex);
			if(null == info || info.skillLevel != levelData.SkillLevel - 1)
			{
				_skillDesc.Text = TorchStringTable.Instance.GetString("need_prev_skill");
				return;
			}
		}
		
		// check level and gold
		if(isGem == false)
		{
			if(0 == levelData.Gold && 0 == levelData.BP)
				return;
			
			if(levelData.PCLevelCap > PridaRix.JDGameData.Level)
			{
				_skillDesc.Text = TorchStringTable.Instance.GetString("level_low");
				return;
			}
		
			// Gold takes priority when both prices are set; BP is checked only when the gold price
			// is zero.
			if(levelData.Gold > 0)
			{
				if(levelData.Gold > PridaRix.JDGameData.Gold)
				{
					ModalDialogController dialog = UIRootController.CreateSimpleModalDialog();
					dialog._btnBackground.Text = TorchStringTable.Instance.GetString("notice");
					dialog._textMessage.Text = TorchStringTable.Instance.GetString("not_enough_gold");
					dialog._btnOK.Text = TorchStringTable.Instance.GetString("ok");
					dialog._flag = ModalDialogController.MB_OK;
					dialog.Show();
					return;
				}
			}
			else
			{
				if(levelData.BP > PridaRix.JDGameData.BP)
				{
					ModalDialogController dialog = UIRootController.CreateSimpleModalDialog();
					dialog._btnBackground.Text = TorchStringTable.Instance.GetString("notice");
					dialog._textMessage.Text = TorchStringTable.Instance.GetString("not_enough_bp");
					dialog._btnOK.Text = TorchStringTable.Instance.GetString("ok");
					dialog._flag = ModalDialogController.MB_OK;
					dialog.Show();
					return;
				}
			}
			
		}
		else
		{
			if(levelData.Gem > PridaRix.JDGameData.Gem)
			{
				ModalDialogController dialog = UIRootController.CreateSimpleModalDialog();
				dialog._btnBackground.Text = TorchStringTable.Instance.GetString("notice");
				dialog._textMessage.Text = TorchStringTable.Instance.GetString("not_enough_gem");
				dialog._btnOK.Text = TorchStringTable.Instance.GetString("ok");
				dialog._flag = ModalDialogController.MB_OK;
				dialog.Show();
				return;
			}
		}
		
		// The string overload passes isGem as the coroutine's single argument.
		StartCoroutine("Process_BuySkillServer", isGem);
		
	}

	/// <summary>
	/// Runs after the server accepted the purchase. The save is updated first so
	/// UpdateUI_SkillButtonClicked sees the new level and disables buying it again; its return
	/// value replaces the button's Data. Materials, the relocation flag for a new first level, the
	/// save flush and tab marks follow.
	/// </summary>
	void postProcessLearnSkill(SkillLevelDataBase levelData, bool isGem)
	{
		PridaRix.JDGameData.LearnSkill((uint)levelData.SkillIndex, (uint)levelData.SkillLevel);

		_selectedSkillBtn.Data = UpdateUI_SkillButtonClicked( (uint)levelData.SkillIndex, (uint)levelData.SkillLevel);

		MenuManager.Instance.UpdateUI_Gold();

		MarkAsLearned((uint)levelData.SkillIndex, (uint)levelData.SkillLevel);
		
		if(_isActiveSkillTab == true || _isBPActiveSkillTab == true)
		{
			if(levelData.SkillLevel == 1)
			{
				// 재배치가 필요한지 체크
				checkRelocationDirty(levelData);
			}
		}
		
		PridaRix.JDGameData.Flush();
		updateExclamationMarkOfTabs();
		
		if( _isActiveSkillTab == true || _isBPActiveSkillTab == true )
		{
			deleteExclamationMark(_selectedSkillBtn.transform);
			enableBuyButtons(false, false);
			
			// On the active and BP tabs the mark moves to the next level's button, found by name:
			// learning index 4 level 2 looks for Btn_Skill43 in the shown container, marked only
			// if the player's level reaches its cap.
			string nextButtonName = "Btn_Skill" + levelData.SkillIndex.ToString() + (levelData.SkillLevel + 1).ToString();
			GameObject panel = (_isBPActiveSkillTab == true) ? _activeBPSkillButtons : _activeSkillButtons;
			Transform nextButtonTr = UnityUtil.FindChild(panel.transform, nextButtonName);
			
			if(null != nextButtonTr)
			{
				UIButton button = nextButtonTr.GetComponent<UIButton>();
				SkillLevelData nextLevelData = (SkillLevelData)button.Data;
				if(null != nextLevelData
					&& nextLevelData.PCLevelCap <= PridaRix.JDGameData.Level)
				{
					showExclamationMark(nextButtonTr, true, true);
				}
			}
		}
		else
		{
			// On the passive tab Data now holds the next level. At the maximum the mark is
			// removed; when the next level is above the player's level the mark is removed too,
			// and after a gem purchase the gem button stays enabled since gem buying ignores the
			// cap.
			PassiveSkillLevelData data = (PassiveSkillLevelData)_selectedSkillBtn.Data;
			if(null == data)
			{
				deleteExclamationMark(_selectedSkillBtn.transform);
				enableBuyButtons(false, false);
			}
			else if(data.PCLevelCap > PridaRix.JDGameData.Level)
			{
				deleteExclamationMark(_selectedSkillBtn.transform);
				if(isGem == false)
				{
					enableBuyButtons(false,false);
				}
				else
				{
					enableBuyButtons(false,true);
				}
			}
		}

	}
	
	/// <summary>
	/// Reset to null before each request and set by OnMessage_BuySkillAns; the coroutine polls it.
	/// </summary>
	private obritia.Shop.BuySkillAns			_buySkillAns = null;
	public delegate void OnBuySkillAns( obritia.Shop.BuySkillAns ans );

	/// <summary>
	/// Waits in 0.5 second steps with the spinner shown: up to 10 steps for a pending login, up to
	/// 14 for a reconnect after a failed send followed by one retry, and up to 20 for the answer.
	/// Any timeout shows the disconnected notice and stops. The selected button is read once at the
	/// start, so later taps do not change what is bought.
	/// </summary>
	IEnumerator Process_BuySkillServer(bool isGem)
	{
		SkillLevelDataBase levelData = (SkillLevelDataBase) _selectedSkillBtn.Data;

		TorchSpinner.Instance.ShowSpinner( true );
		
		_buySkillAns = null;
		
		int sec = 0;
		
		while( true == ShopClient.Instance.IsConnected() && false == ShopClient.Instance.IsLogined() )
		{
			yield return new WaitForSeconds(0.5f);
			++sec;
			if( sec >= 10 )
			{
				ErrorPopup.ShowShopDisconnectedNotice();
				
				TorchSpinner.Instance.ShowSpinner( false );
				yield break;
			}
		}		
		
		sec = 0;
		
		if( false == ShopClient.Instance.SendBuySkillReq( (uint)levelData.SkillIndex, (uint)levelData.SkillLevel, isGem, new OnBuySkillAns( OnMessage_BuySkillAns ) ) )
		{
			ShopClient.Instance.Reconnect();
			
			while( false == ShopClient.Instance.IsConnected() || false == ShopClient.Instance.IsLogined() )
			{
				yield return new WaitForSeconds( 0.5f );
				++sec;
				
				if( sec >= 14 )
				{
					ErrorPopup.ShowShopDisconnectedNotice();
					TorchSpinner.Instance.ShowSpinner( false );
					yield break;
				}
			}
			
			if( false == ShopClient.Instance.SendBuySkillReq( (uint)levelData.SkillIndex, (uint)levelData.SkillLevel, isGem, new OnBuySkillAns( OnMessage_BuySkillAns ) ) )
			{
				ErrorPopup.ShowShopDisconnectedNotice();
				TorchSpinner.Instance.ShowSpinner( false );
				yield break;
			}
		}
		
		sec = 0;
		
		while( null == _buySkillAns )
		{
			yield return new WaitForSeconds( 0.5f );
			++sec;

			if( sec >= 20 )
			{
				ErrorPopup.ShowShopDisconnectedNotice();
				
				TorchSpinner.Instance.ShowSpinner( false );
				yield break;	
			}
		}
		
		TorchSpinner.Instance.ShowSpinner( false );
		
		// Only NONE falls through to apply the purchase. NEED_PREV_SKILL replaces the local level
		// with the server's, the shortage errors copy the server's BP and gem balances, and any
		// other code just reports failure.
		switch( _buySkillAns.errorCode )
		{
		case obritia.Shop.BuySkillAns.Error.NONE:
			break;

		case obritia.Shop.BuySkillAns.Error.NEED_PREV_SKILL:
			ErrorPopup.ShowNeedPrevSkill();
			
			syncSkill((uint)levelData.SkillIndex, _buySkillAns.skillLevel);
			yield break;
				
		
		case obritia.Shop.BuySkillAns.Error.NOT_ENOUGH_BP:
			ErrorPopup.ShowNotEnoughBP();
			
			PridaRix.JDGameData.BP = _buySkillAns.bp;
			PridaRix.JDGameData.Gem = _buySkillAns.gem;

			MenuManager.Instance.UpdateUI_BP();
			MenuManager.Instance.UpdateUI_Gem();
			
			yield break;
			
		case obritia.Shop.BuySkillAns.Error.NOT_ENOUGH_GEM:
			ErrorPopup.ShowNotEnoughGem();
			
			PridaRix.JDGameData.BP = _buySkillAns.bp;
			PridaRix.JDGameData.Gem = _buySkillAns.gem;

			MenuManager.Instance.UpdateUI_BP();
			MenuManager.Instance.UpdateUI_Gem();
			
			yield break;

		default:
			ErrorPopup.ShowRequestFailed();

			yield break;
		}
		
		// Gem and BP purchases take the balances reported by the server; gold purchases are
		// deducted locally and added to the goldUseSkill statistic, with the autosave indicator
		// shown for account-based data.
		if(isGem == true || levelData.BP > 0)
		{
			PridaRix.JDGameData.BP = _buySkillAns.bp;
			PridaRix.JDGameData.Gem = _buySkillAns.gem;
			
			MenuManager.Instance.UpdateUI_BP();
			MenuManager.Instance.UpdateUI_Gem();
			
		}
		else
		{
			PridaRix.JDGameData.Gold -= (uint)levelData.Gold;
			
			PridaRix.JDGameData.GetStatistics().goldUseSkill += (uint)levelData.Gold;
			if(PridaRix.JDGameData.IsAccountBased())
			{
				AutoSaveManager.Instance.Show(true);
			}
		}

		postProcessLearnSkill(levelData, isGem);
	}

	/// <summary>
	/// Callback passed with the request; it only stores the answer for the polling loop.
	/// </summary>
	void OnMessage_BuySkillAns(obritia.Shop.BuySkillAns ans)
	{
		_buySkillAns = ans;

		TorchLogger.Log( "[BuySkillAns] recv." );
	}

	/// <summary>
	/// Brings a skill's saved level in line with the server's: 0 removes an existing entry, another
	/// value overwrites it, and a missing entry is learned when the level is above 0. It then
	/// flushes, removes the selected button's mark and rebinds and redraws the current tab.
	/// </summary>
	void syncSkill(uint skillIndex, uint skillLevel)
	{
		JDSaveData_v1.PerSkillInfo info = PridaRix.JDGameData.GetSelCharSkill(skillIndex);
		if(null != info)
		{
			if(skillLevel == 0)
			{
				PridaRix.JDGameData.DelSelCharSkill(skillIndex);
			}
			else
			{
				info.skillLevel = skillLevel;
			}
			
		}
		else 
		{
			if(skillLevel == 0)
				return;
			
			for(uint i=1; i<=skillLevel; ++i)
			{
				PridaRix.JDGameData.LearnSkill(skillIndex, skillLevel);
			}
		}
		
		PridaRix.JDGameData.Flush();
				
		deleteExclamationMark(_selectedSkillBtn.transform);
		
		if(_isActiveSkillTab == true)
		{
			bindActiveSkills();
			OnActiveSkillTab();
		}
		else if(_isBPActiveSkillTab == true)
		{
			bindActiveSkills();
			OnActiveBPSkillTab();
		}
		else
		{
			bindPassiveSkills();
			OnPassiveSkillTab();
		}
	}

	/// <summary>
	/// Each tab handler sets the two tab flags, shows only its own titles, button container and
	/// panel, clears the texts, disables both buy buttons, and moves _selectCircleAnim to the
	/// hidden circle of its panel after hiding the previous one.
	/// </summary>
	void OnPassiveSkillTab()
	{
		_isActiveSkillTab = false;
		_isBPActiveSkillTab = false;

		// Rebinding here refreshes passive gauges and marks each time the tab opens.
		bindPassiveSkills();

		_activeSkillTitle_Archer.SetActiveRecursively(false);
		_bpSkillTitle_Archer.SetActiveRecursively(false);
		_activeSkillTitle_Berserker.SetActiveRecursively(false);
		_bpSkillTitle_Berserker.SetActiveRecursively(false);
		_activeSkillTitle_Sorceress.SetActiveRecursively(false);
		_bpSkillTitle_Sorceress.SetActiveRecursively(false);
		
		_passiveSkillButtons.SetActiveRecursively(true);
		_activeSkillButtons.SetActiveRecursively(false);
		_activeBPSkillButtons.SetActiveRecursively(false);
		_skillRelocationDialog.gameObject.SetActiveRecursively(false);

		// text
		_skillDesc.gameObject.SetActiveRecursively(true);
		_skillDetail.gameObject.SetActiveRecursively(true);
		_reqLevel.gameObject.SetActiveRecursively(true);
			
		_passiveTextCategory1.gameObject.SetActiveRecursively(true);
		_passiveTextCategory2.gameObject.SetActiveRecursively(true);
		_passiveTextCategory3.gameObject.SetActiveRecursively(true);
		
		_passiveTextCategory1.Text = TorchStringTable.Instance.GetString("passive_attack");
		_passiveTextCategory2.Text = TorchStringTable.Instance.GetString("passive_defense");
		_passiveTextCategory3.Text = TorchStringTable.Instance.GetString("passive_etc");
		
		_btnBuyGold.gameObject.SetActiveRecursively(true);
		_btnBuyGem.gameObject.SetActiveRecursively(true);
		enableBuyButtons(false,false);
		
		_btnBuyGold.Text = TorchStringTable.Instance.GetString("learn");
		_btnBuyGem.Text = TorchStringTable.Instance.GetString("learn");
		
		_skillDesc.Text = string.Empty;
		_skillDetail.Text = string.Empty;
		_reqLevel.Text = string.Empty;
		
		_panelActive.active = false;
		_panelBP.active = false;
		_panelPassive.active = true;
		_panelRelocation.active = false;
		
		if(null != _selectCircleAnim)
		{
			_selectCircleAnim.gameObject.SetActiveRecursively(false);
		}
		
		_selectCircleAnim = UnityUtil.FindChild(_panelPassive.transform, "UI_Emphas_Circle");
		_selectCircleAnim.gameObject.SetActiveRecursively(false);
	}
	
	void OnActiveBPSkillTab()
	{
		_isActiveSkillTab = false;
		_isBPActiveSkillTab = true;
		
		// The BP title shown depends on the selected character's race; any other race shows none.
		TorchRaceContext.eRaceID raceID = (TorchRaceContext.eRaceID)PridaRix.JDGameData.GetSelCharClassType();
		if(raceID == TorchRaceContext.eRaceID.e_Archer)
		{
			_bpSkillTitle_Archer.SetActiveRecursively(true);
		}
		else if(raceID == TorchRaceContext.eRaceID.e_Berserker)
		{
			_bpSkillTitle_Berserker.SetActiveRecursively(true);
		}
		else if(raceID == TorchRaceContext.eRaceID.e_Sorceress)
		{
			_bpSkillTitle_Sorceress.SetActiveRecursively(true);
		}
		
		_activeSkillTitle_Archer.SetActiveRecursively(false);
		_activeSkillTitle_Berserker.SetActiveRecursively(false);
		_activeSkillTitle_Sorceress.SetActiveRecursively(false);
		
		_activeBPSkillButtons.SetActiveRecursively(true);
		_passiveSkillButtons.SetActiveRecursively(false);
		_activeSkillButtons.SetActiveRecursively(false);
		_skillRelocationDialog.gameObject.SetActiveRecursively(false);

		// text
		_skillDesc.gameObject.SetActiveRecursively(true);
		_skillDetail.gameObject.SetActiveRecursively(true);
		_reqLevel.gameObject.SetActiveRecursively(true);
		
		_passiveTextCategory1.gameObject.SetActiveRecursively(false);
		_passiveTextCategory2.gameObject.SetActiveRecursively(false);
		_passiveTextCategory3.gameObject.SetActiveRecursively(false);
		
		_btnBuyGold.gameObject.SetActiveRecursively(true);
		_btnBuyGem.gameObject.SetActiveRecursively(true);
		enableBuyButtons(false,false);
		
		_btnBuyGold.Text = TorchStringTable.Instance.GetString("learn");
		_btnBuyGem.Text = TorchStringTable.Instance.GetString("learn");
		
		_skillDesc.Text = string.Empty;
		_skillDetail.Text = string.Empty;
		_reqLevel.Text = string.Empty;
		
		_panelActive.active = false;
		_panelBP.active = true;
		_panelPassive.active = false;
		_panelRelocation.active = false;
		
		if(null != _selectCircleAnim)
		{
			_selectCircleAnim.gameObject.SetActiveRecursively(false);
		}
		
		_selectCircleAnim = UnityUtil.FindChild(_panelBP.transform, "UI_Emphas_Circle");
		_selectCircleAnim.gameObject.SetActiveRecursively(false);
	}

	void OnActiveSkillTab()
	{
		_isActiveSkillTab = true;
		_isBPActiveSkillTab = false;

		TorchRaceContext.eRaceID raceID = (TorchRaceContext.eRaceID)PridaRix.JDGameData.GetSelCharClassType();
		if(raceID == TorchRaceContext.eRaceID.e_Archer)
		{
			_activeSkillTitle_Archer.SetActiveRecursively(true);
		}
		else if(raceID == TorchRaceContext.eRaceID.e_Berserker)
		{
			_activeSkillTitle_Berserker.SetActiveRecursively(true);
		}
		else if(raceID == TorchRaceContext.eRaceID.e_Sorceress)
		{
			_activeSkillTitle_Sorceress.SetActiveRecursively(true);
		}
		
		_bpSkillTitle_Archer.SetActiveRecursively(false);
		_bpSkillTitle_Berserker.SetActiveRecursively(false);
		_bpSkillTitle_Sorceress.SetActiveRecursively(false);

		_passiveSkillButtons.SetActiveRecursively(false);
		_activeSkillButtons.SetActiveRecursively(true);
		_activeBPSkillButtons.SetActiveRecursively(false);
		_skillRelocationDialog.gameObject.SetActiveRecursively(false);

		// text
		_skillDesc.gameObject.SetActiveRecursively(true);
		_skillDetail.gameObject.SetActiveRecursively(true);
		_reqLevel.gameObject.SetActiveRecursively(true);
		
		_passiveTextCategory1.gameObject.SetActiveRecursively(false);
		_passiveTextCategory2.gameObject.SetActiveRecursively(false);
		_passiveTextCategory3.gameObject.SetActiveRecursively(false);
		
		_btnBuyGold.gameObject.SetActiveRecursively(true);
		_btnBuyGem.gameObject.SetActiveRecursively(true);
		enableBuyButtons(false,false);
		
		_btnBuyGold.Text = TorchStringTable.Instance.GetString("learn");
		_btnBuyGem.Text = TorchStringTable.Instance.GetString("learn");
		
		_skillDesc.Text = string.Empty;
		_skillDetail.Text = string.Empty;
		_reqLevel.Text = string.Empty;
		
		_panelActive.active = true;
		_panelBP.active = false;
		_panelPassive.active = false;
		_panelRelocation.active = false;
		
		if(null != _selectCircleAnim)
		{
			_selectCircleAnim.gameObject.SetActiveRecursively(false);
		}
		
		_selectCircleAnim = UnityUtil.FindChild(_panelActive.transform, "UI_Emphas_Circle");
		_selectCircleAnim.gameObject.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Does nothing while the relocation dialog is already shown. Unlike the other tabs it hides
	/// the texts and buy buttons and leaves the tab flags unchanged.
	/// </summary>
	void OnSkillRelocation()
	{
		if( _skillRelocationDialog.gameObject.active == true )
		{
			return;
		}
		
		_activeSkillTitle_Archer.SetActiveRecursively(false);
		_bpSkillTitle_Archer.SetActiveRecursively(false);
		_activeSkillTitle_Berserker.SetActiveRecursively(false);
		_bpSkillTitle_Berserker.SetActiveRecursively(false);
		_activeSkillTitle_Sorceress.SetActiveRecursively(false);
		_bpSkillTitle_Sorceress.SetActiveRecursively(false);
		
		_passiveSkillButtons.SetActiveRecursively(false);
		_activeSkillButtons.SetActiveRecursively(false);
		_activeBPSkillButtons.SetActiveRecursively(false);
		_skillRelocationDialog.gameObject.SetActiveRecursively(true);

		// text
		_skillDesc.gameObject.SetActiveRecursively(false);
		_skillDetail.gameObject.SetActiveRecursively(false);
		_reqLevel.gameObject.SetActiveRecursively(false);
		
		_passiveTextCategory1.gameObject.SetActiveRecursively(false);
		_passiveTextCategory2.gameObject.SetActiveRecursively(false);
		_passiveTextCategory3.gameObject.SetActiveRecursively(false);
		
		_btnBuyGold.gameObject.SetActiveRecursively(false);
		_btnBuyGem.gameObject.SetActiveRecursively(false);
		
		_skillDesc.Text = string.Empty;
		_skillDetail.Text = string.Empty;
		_reqLevel.Text = string.Empty;
		
		_panelActive.active = false;
		_panelBP.active = false;
		_panelPassive.active = false;
		_panelRelocation.active = true;

		if(null != _selectCircleAnim)
		{
			_selectCircleAnim.gameObject.SetActiveRecursively(false);
		}
		
		_selectCircleAnim = UnityUtil.FindChild(_panelRelocation.transform, "UI_Emphas_Circle");
		_selectCircleAnim.gameObject.SetActiveRecursively(false);
		
	}

	/// <summary>
	/// Returns -1 when the button belongs to no pair.
	/// </summary>
	int findSkillIndexByButton(UIButton button)
	{
		foreach(PassiveSkillButtonPair pair in _passiveSkillButtonPairs)
		{
			if(pair._button == button)
				return pair._skillIndex;
		}
		return -1;
	}

	UIButton findButtonBySkillIndex(int skillIndex)
	{
		foreach(PassiveSkillButtonPair pair in _passiveSkillButtonPairs)
		{
			if(pair._skillIndex == skillIndex)
				return pair._button;
		}
		return null;
	}

	/// <summary>
	/// Passive buttons hold no fixed level, so the saved level, 0 if unlearned, is passed and the
	/// returned next-level data is kept as the button's Data for learnSkill.
	/// </summary>
	void OnPassiveSkillButtonClicked(ref POINTER_INFO ptr)
	{
		if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP) return;

		_selectedSkillBtn = (UIButton)ptr.targetObj;
		
		int skillIndex = findSkillIndexByButton( _selectedSkillBtn );
		if( skillIndex == -1 )
			return;
		
		uint skillLevel = 0;
		JDSaveData_v1.PerSkillInfo info = PridaRix.JDGameData.GetSelCharSkill((uint)skillIndex);
		if(null != info)
			skillLevel = info.skillLevel;
		
		_selectedSkillBtn.Data = UpdateUI_SkillButtonClicked( (uint)skillIndex, skillLevel);
		
		_selectCircleAnim.position = _selectedSkillBtn.transform.position - Vector3.forward;
		_selectCircleAnim.localRotation = Quaternion.identity;
		
		_selectCircleAnim.gameObject.SetActiveRecursively(true);
	}

	/// <summary>
	/// True when any of the four tab marks would show: a learnable active, BP or passive level, or
	/// a pending relocation; relocation counts only when a character is selected.
	/// </summary>
	public static bool CheckNotLearnedRest()
	{
		if(true == CheckNotLearnedRest_Active(false))
		{
			return true;
		}

		if(true == CheckNotLearnedRest_Active(true))
		{
			return true;
		}
		
		if(true == CheckNotLearnedRest_Passive())
		{
			return true;
		}

		if(null != PridaRix.JDGameData.GetSelectedCharData()
			&& PridaRix.JDGameData.GetSelectedCharData().relocDirtySkills.Count > 0)
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// The race's skill list is split by position: entries 0 to 5 are normal active skills and the
	/// rest BP skills, and the position doubles as the skill index, so with 10 entries the BP range
	/// is 6 to 9. A skill counts when its level 1, or the level after the saved one, exists and its
	/// PCLevelCap is at most the player's level; null entries are skipped.
	/// </summary>
	public static bool CheckNotLearnedRest_Active(bool isBPSkill)
	{
		TorchRaceContext.eRaceID raceID = (TorchRaceContext.eRaceID)PridaRix.JDGameData.GetSelCharClassType();
		
		TorchPCSkillTable.Skill[] skillList = TorchPCSkillTable.Instance.GetSkillList(raceID);
		
		int startIndex = isBPSkill ? 6 : 0;
		int count = isBPSkill ? skillList.Length - 6 : 6;
		
		for(int i=startIndex; i<startIndex + count; ++i)
		{
			TorchPCSkillTable.Skill skill = skillList[i];
			if(null == skill)
				continue;
			
			JDSaveData_v1.PerSkillInfo info = PridaRix.JDGameData.GetSelCharSkill((uint)i);
			if(null == info)
			{	
				// don't have
				SkillLevelData data = TorchSkillLevelTable.GetSkillLevelData(raceID, (uint)i, 1);
				if(null != data && data.PCLevelCap <= PridaRix.JDGameData.Level)
				{
					return true;
				}
			}
			else
			{
				// have
				SkillLevelData nextData = TorchSkillLevelTable.GetSkillLevelData(raceID, (uint)i, info.skillLevel + 1);
				if(null != nextData 
					&& nextData.PCLevelCap <= PridaRix.JDGameData.Level)
				{
					return true;
				}
			}
		}

		return false;
	}
	
	/// <summary>
	/// Scans every passive level row: a row counts when it is the level right after the saved one,
	/// or level 1 of an unlearned skill, and its cap is within the player's level.
	/// </summary>
	public static bool CheckNotLearnedRest_Passive()
	{
		foreach(PassiveSkillLevelData data in TorchSkillLevelTable._passiveSkills)
		{
			JDSaveData_v1.PerSkillInfo info = PridaRix.JDGameData.GetSelCharSkill((uint)data.SkillIndex);
			if(null != info)
			{
				if(data.SkillLevel == info.skillLevel + 1)
				{
					if(data.PCLevelCap <= PridaRix.JDGameData.Level)
					{
						return true;
					}
				}
			}
			else
			{
				if(data.SkillLevel == 1)
				{
					if(data.PCLevelCap <= PridaRix.JDGameData.Level)
					{
						return true;
					}
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Shared by all instances and loaded on first use in showExclamationMark.
	/// </summary>
	private static GameObject		_disableCapPrefab = null;
}
