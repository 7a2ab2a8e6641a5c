using UnityEngine;
using obritia.Game;
using PridaRix;

// the single play menu (MenuManager's "stage", after single play on the main menu): a button for each single
// stage, _btnStages[i] the level i + 1; the stages are open up to the one after the selected character's last
// cleared stage (JDGameData.Stage), the rest locked. The radio buttons choose how it is played, normal or time
// attack. A stage's button enters the level scene with that level (MenuManager.EnterGameScene).
public class StageMenuController : MonoBehaviour
{
	public UIButton[] _btnStages = new UIButton[0];
	public UIRadioBtn _rdoNormal;
	public UIRadioBtn _rdoTimeAttack;

	void Awake()
	{
		for (int i = 0; i < _btnStages.Length; ++i) {
			// a copy for each pass: the delegates would otherwise all capture the one loop
			// variable i and see its last value
			uint stageNo = (uint)(i + 1);
			_btnStages[i].SetInputDelegate(delegate(ref POINTER_INFO ptr) {
				if (POINTER_INFO.INPUT_EVENT.TAP == ptr.evt)
					StartStage(stageNo);
			});
		}
	}

	void OnEnable()
	{
		MenuManager.Instance.ShowMenuBackButton(true);

		TorchStringTable strings = TorchStringTable.Instance;
		_rdoNormal.Text = strings.GetString("normal_mode");
		_rdoTimeAttack.Text = strings.GetString("time_attack");
		// normal is chosen whenever time attack isn't, so one of the two is always set
		if (!_rdoTimeAttack.Value)
			_rdoNormal.Value = true;

		for (int i = 0; i < _btnStages.Length; ++i) {
			uint stageNo = (uint)(i + 1);
			bool isOpen = IsOpen(stageNo);
			// e.g. a locked stage 3 reads as the "stage_a" text with 3, then " (", the "locked"
			// text and ")"
			_btnStages[i].Text = string.Format(strings.GetString("stage_a"), stageNo) + (isOpen ? string.Empty : " (" + strings.GetString("locked") + ")");
			_btnStages[i].controlIsEnabled = isOpen;
		}
	}

	void OnDisable()
	{
		// the instance is checked here, unlike in OnEnable, since it may already be gone when the
		// menu is disabled
		if (null != MenuManager.Instance)
			MenuManager.Instance.ShowMenuBackButton(false);
	}

	// the stage may be played: the first one, or one after a cleared one
	public static bool IsOpen(uint stageNo)
	{
		// e.g. with JDGameData.Stage 3, stages 1 to 4 are open; with 0, only stage 1
		return stageNo <= JDGameData.Stage + 1;
	}

	// the stage in the level scene, normal or time attack as the radio buttons say
	public void StartStage(uint stageNo)
	{
		// checked again although a locked button is disabled, since StartStage is public
		if (!IsOpen(stageNo))
			return;

		JDConfig.Instance._roomType = _rdoTimeAttack.Value ? RoomType.TimeAttack_Single : RoomType.Normal;
		JDConfig.Instance._levelIndex = stageNo;
		// with network play off, the level scene's Start takes the offline start
		// (ProtoLevelSceneHandler)
		JDConfig.Instance._isNetworkPlay = false;
		Network.Instance._offlineMode = true;
		MenuManager.Instance.EnterGameScene(false);
	}
}
