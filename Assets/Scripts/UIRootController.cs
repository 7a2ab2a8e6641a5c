using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// the root of the UI, on the UI camera; opens the modal dialogs in front of it.
// in a stage it shows what happens in the fight: the damage of each hit over the one hit, the HP of the
// mob last hit, notices, points gained, the players' name colours, the stage clear effect; its in-game
// widgets (pause, timer, resurrect time, result menu) start hidden and show when the game asks for them
public class UIRootController : MonoBehaviour
{
	/// <summary>
	/// each prefab is loaded with Resources.Load, so it must sit under a Resources folder with
	/// exactly this name
	/// </summary>
	private const string SIMPLE_MODAL_DIALOG_PREFAB = "Dialog_SimpleModal";
	private const string LARGE_MODAL_DIALOG_PREFAB = "Dialog_LargeModal";

	private const float HIT_DAMAGE_SHOW_TIME = 1.0f;
	private const float MOB_HP_SHOW_TIME = 3.0f;
	private const float GAINED_POINT_SHOW_TIME = 1.5f;
	private const float UI_DEPTH = 10.0f;		// 게임 중 글자가 UI 카메라 앞에 놓이는 거리

	public UIButton _btnPause;
	public UIButton _btnTimer;
	public UIButton _resurrectTime;
	public GameResultMenuController _gameResultMenu;
	public Transform _timeGainedEffectPrefab;
	public UIButton _mobHP;
	public SpriteText _notice;
	public UIButton _stageClear;
	public GameObject _uiChatControl;		// 게임 씬의 채팅 창 (ChatController)

	private List<KeyValuePair<string, float>> _notices = new List<KeyValuePair<string, float>>();
	private bool _isShowingNotice = false;
	private float _noticeEndTime = 0.0f;

	void Awake()
	{
		// each assigned widget starts hidden until the game asks for it; an unassigned one is
		// skipped, so a scene may leave any of them empty
		foreach (Component widget in new Component[] { _btnPause, _btnTimer, _resurrectTime, _gameResultMenu, _mobHP, _notice, _stageClear }) {
			if (null != widget)
				widget.gameObject.SetActiveRecursively(false);
		}
	}

	// in network play the level scene shows the pause button (the death match hides it at its end)
	void Start()
	{
		if (null != _btnPause && JDConfig.Instance._isNetworkPlay && !JDConfig.Instance._menuPhase)
			_btnPause.gameObject.SetActiveRecursively(true);
	}

	// the pause button: in the boss raid the players' records (resume, or leave the raid)
	void OnBtnPause()
	{
		if (JDConfig.Instance.IsBossRaid())
			BossRaidContext.Instance.ShowPause(true);
	}

	// the damage (heal: the HP) of a hit, over the one hit, for a second: "123", "123!" for a critical, in its colour
	public void ShowHitDamage(Transform target, int damage, Color color, bool isCritical, bool isBlocking, bool isHeal)
	{
		// "+50" for a heal of 50, "123!" for a critical of 123, and "(123!)" when that critical is
		// also blocked
		string text = (isHeal ? "+" : string.Empty) + damage.ToString() + (isCritical ? "!" : string.Empty);
		if (isBlocking)
			text = "(" + text + ")";
		// a heal is always green, whatever colour is passed
		SpriteText hitDamage = createText("_hitDamage", target, text, isHeal ? Color.green : color);
		AnimatePosition.Do(hitDamage.gameObject, EZAnimation.ANIM_MODE.By, 30.0f * Vector3.up, EZAnimation.cubicOut, HIT_DAMAGE_SHOW_TIME, 0.0f);
		// the text is destroyed just as its rise ends, so it never rests in place
		Destroy(hitDamage.gameObject, HIT_DAMAGE_SHOW_TIME);
	}

	// the name and HP of the mob (or player) for a while: "Goblin 70/100"
	public void ShowMobHP(Transform mob)
	{
		if (null == _mobHP || null == mob)
			return;
		TorchCharacterController controller = mob.GetComponent<TorchCharacterController>();
		if (null == controller)
			return;

		TorchMobAIController mobController = controller as TorchMobAIController;
		string name = (null != mobController) ? mobController._mobName : controller._OwnerNetId;
		if (string.IsNullOrEmpty(name))
			name = mob.name;
		// rounded up, so 69.2 of 100 HP shows as "Goblin 70/100" and a mob left with 0.3 HP does
		// not show 0
		_mobHP.Text = string.Format("{0} {1}/{2}", name, Mathf.CeilToInt(controller._currHP), Mathf.CeilToInt(controller._MaxHP));
		_mobHP.gameObject.SetActiveRecursively(true);
		// restarting the coroutine by name resets the 3 second wait, so the HP stays up 3 seconds
		// after the last hit and not the first
		StopCoroutine("Process_HideMobHP");
		StartCoroutine("Process_HideMobHP");
	}

	IEnumerator Process_HideMobHP()
	{
		yield return new WaitForSeconds(MOB_HP_SHOW_TIME);
		_mobHP.gameObject.SetActiveRecursively(false);
	}

	// a notice in the middle of the screen for duration seconds, after the ones showing (append) or
	// in their place; gives how long from now until it is gone
	public float ShowNotice(string message, float duration = 2.0f, bool append = true)
	{
		if (null == _notice)
			return 0.0f;
		// a notice that does not append drops the queue and the running coroutine; the flag is
		// reset here because a stopped coroutine never reaches its own reset
		if (!append) {
			StopCoroutine("Process_ShowNotice");
			_notices.Clear();
			_isShowingNotice = false;
			_noticeEndTime = Time.time;
		}

		// the time until the queued notices are gone, 0 when none are; with the queue ending at
		// 5.0, now 3.0 and a duration of 2, the delay is 2, 4 is returned and the queue now ends
		// at 7.0
		float delay = Mathf.Max(0.0f, _noticeEndTime - Time.time);
		_notices.Add(new KeyValuePair<string, float>(message, duration));
		_noticeEndTime = Time.time + delay + duration;
		// one coroutine alone works the queue; a notice added while it waits is taken when the
		// current wait ends
		if (!_isShowingNotice)
			StartCoroutine("Process_ShowNotice");
		return delay + duration;
	}

	IEnumerator Process_ShowNotice()
	{
		_isShowingNotice = true;
		while (_notices.Count > 0) {
			KeyValuePair<string, float> notice = _notices[0];
			_notices.RemoveAt(0);
			_notice.Text = notice.Key;
			_notice.gameObject.SetActiveRecursively(true);
			yield return new WaitForSeconds(notice.Value);
		}
		// the widget is hidden only after the last notice, so notices in a row show without a gap
		_notice.gameObject.SetActiveRecursively(false);
		_isShowingNotice = false;
	}

	// the points the local player gained for a kill, over the victim: "+10"
	public void ShowGainedPoint(Transform victim, int point)
	{
		SpriteText gained = createText("_gainedPoint", victim, "+" + point.ToString(), Color.yellow);
		AnimatePosition.Do(gained.gameObject, EZAnimation.ANIM_MODE.By, 40.0f * Vector3.up, EZAnimation.cubicOut, GAINED_POINT_SHOW_TIME, 0.0f);
		Destroy(gained.gameObject, GAINED_POINT_SHOW_TIME);
	}

	public void ShowStageClearEffect()
	{
		if (null == _stageClear)
			return;
		_stageClear.gameObject.SetActiveRecursively(true);
		// grows from 3 times its size down to 1 over half a second, then stays shown
		AnimateScale.Do(_stageClear.gameObject, EZAnimation.ANIM_MODE.FromTo, 3.0f * Vector3.one, Vector3.one, EZAnimation.cubicOut, 0.5f);
	}

	// a player's name over its head, in its team's colour as the local player sees it: green for the
	// local player's team, red for the other
	public void UpdatePartyPCNameColor(Transform pc)
	{
		TorchCharacterController controller = pc.GetComponent<TorchCharacterController>();
		if (null == controller || !controller._isPC)
			return;

		string tagName = "_name_" + controller.GetObjectId();
		Transform nameTag = transform.Find(tagName);
		// the tag is found by name under this root, so a later call recolours the same tag instead
		// of adding another; it is placed over the player only when it is first made
		SpriteText text = (null != nameTag) ? nameTag.GetComponent<SpriteText>() : createText(tagName, pc, string.Empty, Color.white);
		text.Text = controller._OwnerNetId;
		text.SetColor(controller.IsLocalPCTeam() ? Color.green : Color.red);
	}

	// a text under the UI camera over where the target is on the screen
	private SpriteText createText(string name, Transform target, string text, Color color)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = transform;
		go.transform.localPosition = screenPosOf(target);
		go.transform.localRotation = Quaternion.identity;
		SpriteText spriteText = go.AddComponent<SpriteText>();
		spriteText.SetAlignment(SpriteText.Alignment_Type.Center);
		spriteText.SetAnchor(SpriteText.Anchor_Pos.Middle_Center);
		spriteText.Text = text;
		spriteText.SetColor(color);
		return spriteText;
	}

	private Vector3 screenPosOf(Transform target)
	{
		Camera mainCamera = Camera.mainCamera;
		// with no target or no main camera the text goes to the middle of the screen
		if (null == target || null == mainCamera)
			return UI_DEPTH * Vector3.forward;
		Vector3 screen = mainCamera.WorldToScreenPoint(target.position);
		// screen pixels have their origin at the bottom left, so half the screen is taken off to
		// centre them: on 1280x720 the point (640, 360) becomes (0, 0, 10)
		return new Vector3(screen.x - 0.5f * Screen.width, screen.y - 0.5f * Screen.height, UI_DEPTH);
	}

	// a ModalDialogController from its prefab, under parent (the UI camera when null), distance in front of it
	public static ModalDialogController CreateSimpleModalDialog(Transform parent = null, float distance = 1.0f)
	{
		return createModalDialog(SIMPLE_MODAL_DIALOG_PREFAB, parent, distance);
	}

	public static ModalDialogController CreateLargeModalDialog(Transform parent = null, float distance = 1.0f)
	{
		return createModalDialog(LARGE_MODAL_DIALOG_PREFAB, parent, distance);
	}

	private static ModalDialogController createModalDialog(string prefabName, Transform parent, float distance)
	{
		GameObject prefab = Resources.Load(prefabName) as GameObject;
		// a missing prefab gives null, which the caller must check
		if (null == prefab) {
			TorchLogger.LogError("UIRootController: cannot load " + prefabName);
			return null;
		}

		// a null parent puts the dialog under the first UI camera
		if (null == parent)
			parent = UIManager.instance.uiCameras[0].camera.transform;

		GameObject dialogObj = Instantiate(prefab) as GameObject;
		dialogObj.transform.parent = parent;
		dialogObj.transform.localPosition = Vector3.forward * distance;
		dialogObj.transform.localRotation = Quaternion.identity;

		// null when the prefab has no ModalDialogController
		return dialogObj.GetComponent<ModalDialogController>();
	}

	// shows or hides a dialog in front of the UI
	public static void ShowLikeModal(Transform dialog, bool isShow = true)
	{
		dialog.gameObject.SetActiveRecursively(isShow);
	}
}
