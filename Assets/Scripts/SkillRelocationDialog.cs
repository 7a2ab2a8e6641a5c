/*
 * Fills a skill-equip dialog from the skill tables and the selected character's saved skill data,
 * and lets the player equip one skill per group. OnEnable rebuilds every group each time the
 * dialog opens. It hides buttons for skills that are missing or not yet learned, and copies each
 * group's equipped skill onto that group's equipped-skill button. Each skill button's Data holds
 * its SkillButtonPair, and each equipped button's Data holds the pair currently equipped.
 * OnSkillSelected, showEquipButtonAndDescription and OnBtnEquipSkill all work through this shared
 * state. OnDisable clears the character's relocDirtySkills set, which drives the exclamation
 * marks, and refreshes the menu marks.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using obritia.Game;

public class SkillRelocationDialog : MonoBehaviour
{
	#region Hierarchy Variables
	public UIButton				_btnEquipSkill;
	public SpriteText 			_btnSkillTitle;
	public SkillButtonGroup[]	_skillButtonGroups;

	// textures
	public Texture2D			_archerActiveSkillTex;
	public Texture2D			_berserkerActiveSkillTex;
	public Texture2D			_sorceressActiveSkillTex;
	#endregion

	[Serializable]
	public class SkillButtonPair
	{
		public UIButton						_btn;
		/// <summary>
		/// A value of -1 marks an empty slot: Init still runs for it, but no skill is looked up and
		/// no input delegate is set.
		/// </summary>
		public int							_skillIndex;		// b1 skill data index

		// filled at runtime
		[HideInInspector]
		public TorchPCSkillTable.Skill		_skill;
		[HideInInspector]
		public obritia.Game.JDSaveData_v1.PerSkillInfo	_skillInfo;
		[HideInInspector]
		public SkillLevelData				_skillLevelData;
		[HideInInspector]
		public SkillButtonGroup				_sbg;

		/// <summary>
		/// Clears the runtime fields on every OnEnable so data from an earlier opening does not
		/// carry over; the group back-reference lets OnBtnEquipSkill find the group's equipped
		/// button.
		/// </summary>
		public void Init(SkillButtonGroup sbg) 
		{
			_btn.Text		= "";
			_skill			= null;
			_skillInfo		= null;
			_skillLevelData	= null;

			_sbg			= sbg;
		}
	}
	[Serializable]
	public class SkillButtonGroup
	{
		public SkillButtonPair[]	_btnPairs;
		/// <summary>
		/// Its Data holds the currently equipped SkillButtonPair, or null if nothing is equipped;
		/// OnBtnEquipSkill reads it to unequip the old pair.
		/// </summary>
		public UIButton				_btnEquipedSkill;
		public int					_skillGroup;
	}

	/// <summary>
	/// Null until a tap; reset on every OnEnable.
	/// </summary>
	private UIButton	_selectedButton;
	private Transform 	_selectCircleAnim = null;
	void OnEnable()
	{
		// 포지션 조정.
		transform.BroadcastMessage("PositionOnScreen", SendMessageOptions.DontRequireReceiver);

		// set text.
		_btnEquipSkill.Text = TorchStringTable.Instance.GetString("equip", true);
		_btnSkillTitle.Text = string.Empty;
		
		// load data.
		TorchRaceContext.eRaceID eRaceID = (TorchRaceContext.eRaceID)PridaRix.JDGameData.GetSelCharClassType();

		for (int iSkillGroup = 0; iSkillGroup < _skillButtonGroups.Length; ++iSkillGroup)
		{
			SkillButtonGroup sbg		= _skillButtonGroups[iSkillGroup];
			int skillGroup				= sbg._skillGroup;
			// Holds the first pair in this group flagged as equipped; any later flagged pair is
			// unequipped, so at most one pair per group stays equipped.
			SkillButtonPair	equipedSkill = null;

			foreach (SkillButtonPair btnPair in sbg._btnPairs) 
			{
				btnPair.Init(sbg);
				
				// Set before the -1 check, so every button, including an empty slot, maps back to
				// its pair.
				btnPair._btn.Data 			= btnPair;

				int skillIndex			= btnPair._skillIndex;
				if (skillIndex == -1)
					continue;

				btnPair._skill			= TorchPCSkillTable.Instance.GetSkill(eRaceID, skillIndex);
				// The skill does not exist in the table for this race, so the button is hidden.
				if (btnPair._skill == null)
				{
					btnPair._btn.gameObject.SetActiveRecursively(false);
					continue;
				}

				// Stays 0 for an unlearned skill; the level lookup below still uses it.
				uint skillLevel			= 0;
				btnPair._skillInfo		= PridaRix.JDGameData.GetSelCharSkill((uint)skillIndex);
				if (btnPair._skillInfo == null)	// 배우지 않은 스킬이면 촬영분에 넣지 않는다.
				{
					btnPair._btn.gameObject.SetActiveRecursively(false);
				}
				else
				{
					skillLevel = btnPair._skillInfo.skillLevel;

					if (btnPair._skillInfo.equiped == true)
					{
						// Ties are settled by array order: if pairs 0 and 2 are both flagged, pair
						// 0 stays equipped and pair 2's flag is cleared in memory.
						if (equipedSkill == null)
						{
							equipedSkill 			= btnPair;
						}
						else
						{
							// 본의 아니겠지만 이중으로 장착한 스킬을 해제 시킴.
							btnPair._skillInfo.equiped = false;
						}
					}

					// set texture.
					if (eRaceID == TorchRaceContext.eRaceID.e_Archer)
						btnPair._btn.SetTexture(_archerActiveSkillTex);
					else if (eRaceID == TorchRaceContext.eRaceID.e_Berserker)
						btnPair._btn.SetTexture(_berserkerActiveSkillTex);
					else if (eRaceID == TorchRaceContext.eRaceID.e_Sorceress)
						btnPair._btn.SetTexture(_sorceressActiveSkillTex);

					btnPair._btn.gameObject.SetActiveRecursively(true);
					
					// exclamation mark for dirty skill
					if (PridaRix.JDGameData.GetSelectedCharData().relocDirtySkills.Contains((uint)btnPair._skillIndex) == true) {
						// A skill index in relocDirtySkills gets an exclamation mark; tapping the
						// skill removes the mark in showEquipButtonAndDescription.
						SkillMenuController.Instance.showExclamationMark (btnPair._btn.gameObject.transform, false, true);
					}
				}

				// If this returns null, selecting the button shows no title and OnBtnEquipSkill
				// returns early.
				btnPair._skillLevelData		= TorchSkillLevelTable.GetSkillLevelData(eRaceID, (uint)skillIndex, skillLevel);
				btnPair._btn.SetInputDelegate(OnSkillSelected);
			}
			// 장착한 스킬처리
			if (null != equipedSkill)
			{
				// The equipped button copies the pair's material so it shows the same icon.
				sbg._btnEquipedSkill.Data = equipedSkill;
				sbg._btnEquipedSkill.SetMaterial(equipedSkill._btn.gameObject.GetComponent<MeshRenderer>().material);
				sbg._btnEquipedSkill.gameObject.SetActiveRecursively(true);
			}
			else
			{
				sbg._btnEquipedSkill.gameObject.SetActiveRecursively(false);
			}
		}
		// 처음에는 꺼둔다.
		_selectedButton	= null;
		// Stays disabled until a learned skill that is not yet equipped is tapped.
		_btnEquipSkill.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		// Looked up under the parent, so the highlight object sits outside this dialog.
		_selectCircleAnim = UnityUtil.FindChild(transform.parent, "UI_Emphas_Circle");
	}

	void OnDisable()
	{
		if (null != _selectCircleAnim)
		{
			_selectCircleAnim.gameObject.SetActiveRecursively(false);
		}
		// dismiss exclamation mark for dirty skills
		if (PridaRix.JDGameData.GetSelectedCharData().relocDirtySkills.Count > 0)
		{
			// Clears the whole set, so marks on skills that were never tapped are also dismissed.
			// SetDirty followed by Flush saves the change.
			PridaRix.JDGameData.GetSelectedCharData().relocDirtySkills.Clear();
			PridaRix.JDGameData.SetDirty();
			PridaRix.JDGameData.Flush();

			// dismiss exclamation mark of tabs
			SkillMenuController.Instance.updateExclamationMarkOfTabs();

			// update exclamation mark of title
			MenuManager.Instance.ShowMenuButtons(false);
			// Hiding and then showing the menu buttons rebuilds them, so the title mark reflects
			// the cleared set.
			MenuManager.Instance.ShowMenuButtons(true);
		}
		// Runs only for account-based data when AutoSaveManager reports dirty, which
		// OnBtnEquipSkill sets.
		if( true == PridaRix.JDGameData.IsAccountBased() && true == AutoSaveManager.Instance.IsDirty())
		       AutoSaveManager.Instance.Show(false, 0 );
	}

	void OnBtnEquipSkill()
	{
		if (null == _selectedButton)
			return;
		

		SkillButtonPair sbp			= (SkillButtonPair)_selectedButton.Data;
		SkillLevelData 	sld			= sbp._skillLevelData;
		if (null == sld)
		{
			return;
		}

		// The equipped button of the group that owns the selected pair.
		UIButton		equippedBtn = sbp._sbg._btnEquipedSkill;
		equippedBtn.SetMaterial(sbp._btn.gameObject.GetComponent<MeshRenderer>().material);
		equippedBtn.gameObject.SetActiveRecursively(true);

		// 기존거 제거.
		SkillButtonPair	old 		= (SkillButtonPair)equippedBtn.Data;
		if( null != old )
			old._skillInfo.equiped 	= false;

		// 설정.
		sbp._skillInfo.equiped 		= true;

		// set dirty
		PridaRix.JDGameData.SetDirty();
		// Saved right away, so the equip change persists even if the dialog is not closed
		// normally.
		PridaRix.JDGameData.Flush();

		// 보여지지 않도록 한다.
		_btnEquipSkill.SetControlState(UIButton.CONTROL_STATE.DISABLED);

		// 장착한 버튼에 정보 추가.
		equippedBtn.Data			= sbp;
		AutoSaveManager.Instance.SetDirty();
	}

	void OnSkillSelected(ref POINTER_INFO ptr)
	{
		// Only taps select a skill; all other pointer events are ignored.
		if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP)
			return;
		
		// The tapped UIButton, whose Data was set to its SkillButtonPair in OnEnable.
		_selectedButton			= (UIButton)ptr.targetObj;
		showEquipButtonAndDescription();
		// Placed at the button's position, offset one unit along negative z.
		_selectCircleAnim.position		= _selectedButton.transform.position - Vector3.forward;
		_selectCircleAnim.localRotation	= Quaternion.identity;
		_selectCircleAnim.gameObject.SetActiveRecursively(true);
	}

	/// <summary>
	/// If the skill, the saved info or the level data is missing, the equip button is disabled and
	/// the title is cleared.
	/// </summary>
	void showEquipButtonAndDescription()
	{
		if (null == _selectedButton)
			return;
		
		SkillButtonPair sbp			= (SkillButtonPair)_selectedButton.Data;
		TorchPCSkillTable.Skill	skill		= sbp._skill;
		if (null == skill)
		{
			_btnEquipSkill.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			_btnSkillTitle.Text		= string.Empty;
			return;
		}
		TorchRaceContext.eRaceID eRaceID = (TorchRaceContext.eRaceID)PridaRix.JDGameData.GetSelCharClassType();
		if (null == sbp._skillInfo) 
		{
			_btnEquipSkill.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			_btnSkillTitle.Text		= string.Empty;
			return;
		}
		SkillLevelData sld			= sbp._skillLevelData;
		if (null == sld) 
		{
			_btnEquipSkill.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			_btnSkillTitle.Text		= string.Empty;
			return;
		}
		// A skill that is already equipped cannot be equipped again.
		_btnEquipSkill.SetControlState(sbp._skillInfo.equiped ? UIButton.CONTROL_STATE.DISABLED : UIButton.CONTROL_STATE.NORMAL);
		
		// For example, level 3 gives the localized name followed by " Lv.3".
		_btnSkillTitle.Text 		= TorchStringTable.Instance.GetString(sld.SkillName, true) 
			+ " Lv." + sld.SkillLevel.ToString();
		
		// dismiss exclamation mark for dirty skill
		if (PridaRix.JDGameData.GetSelectedCharData().relocDirtySkills.Remove ((uint)sbp._skillIndex)) 
		{
			// Remove returns true only if the index was in the set, so the data is marked dirty
			// only when a mark is really dismissed; it is not flushed here.
			PridaRix.JDGameData.SetDirty();
			
			SkillMenuController.Instance.deleteExclamationMark (_selectedButton.transform);
			SkillMenuController.Instance.updateExclamationMarkOfTabs();
		}
	}
}
