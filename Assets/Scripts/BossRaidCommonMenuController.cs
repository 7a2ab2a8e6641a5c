using UnityEngine;
using System.Collections.Generic;
using System.Text;
using obritia.Game;
using PridaRix;

// the boss raid's menus in the raid (the dialog Dialog_BossRaidCommonMenu, made once by BossRaidContext), with
// the gold/gem/BP bar: the pause menu shows the players' records (name and point, the most first) and goes back
// to the raid or out of it; the resurrect menu, when the local PC died, asks the shop server to resurrect it for
// gem (it takes the gem, or refuses when there is not enough) or gives up the raid. the resurrect menu goes when
// the local PC lives again.
public class BossRaidCommonMenuController : MonoBehaviour
{
	public const uint RESURRECT_PRICE_GEM = 5;		// 부활 한 번의 젬 (상점 서버의 값)

	public GameObject _pauseMenu;
	public SpriteText _textPauseTitle;
	public SpriteText _textRecords;
	public UIButton _btnResume;
	public UIButton _btnExit;

	public GameObject _resurrectMenu;
	public SpriteText _textResurrect;
	public UIButton _btnResurrect;
	public UIButton _btnGiveUp;

	void Awake()
	{
		showMenu(null);
	}

	void OnEnable()
	{
		TorchStringTable strings = TorchStringTable.Instance;
		_textPauseTitle.Text = strings.GetString("boss_raid_records");
		_btnResume.Text = strings.GetString("resume");
		_btnExit.Text = strings.GetString("leave_raid");
		_btnResurrect.Text = strings.GetString("resurrect");
		_btnGiveUp.Text = strings.GetString("leave_raid");
	}

	public void ShowPauseMenu(bool isShow)
	{
		if (!isShow) {
			showMenu(null);
			return;
		}
		_textRecords.Text = recordsText();
		showMenu(_pauseMenu);
	}

	public void ShowResurrectMenu()
	{
		_textResurrect.Text = string.Format(TorchStringTable.Instance.GetString("q_resurrect_gem_a"), RESURRECT_PRICE_GEM);
		showMenu(_resurrectMenu);
	}

	// the one menu shown (none: null), under the UI camera with the back button
	private void showMenu(GameObject menu)
	{
		// Turning the dialog on turns both menus on, so the loop below turns off the one not asked
		// for.
		gameObject.SetActiveRecursively(null != menu);
		if (null == menu) {
			if (null != UIManager.instance)
				UIManager.instance.RemoveTopMostCtrl(transform);
			return;
		}
		foreach (GameObject m in new GameObject[] { _pauseMenu, _resurrectMenu }) {
			if (m != menu)
				m.SetActiveRecursively(false);
		}
		// The back button is routed here while a menu shows. RemoveTopMostCtrl gives it back when
		// the menu closes.
		UIManager.instance.SetTopMostCtrl(transform, OnClickBackButton);
	}

	// the players' records, the most points first: "1. name  point"
	private static string recordsText()
	{
		List<BossRaidRecord> records = new List<BossRaidRecord>(BossRaidContext.Instance.GetPlayerRecords().Values);
		// Most points first; players with equal points come in no fixed order.
		records.Sort((a, b) => b.point.CompareTo(a.point));
		StringBuilder text = new StringBuilder();
		int rank = 0;
		foreach (BossRaidRecord rec in records) {
			CharacterTotalInfo player = Network.Instance._roomContext.GetPlayer(rec.objectId);
			// A player the room has no info for is listed by its object id.
			string name = (null != player && null != player.simpleInfo) ? player.simpleInfo.name : rec.objectId.ToString();
			if (text.Length > 0)
				text.Append("\n");
			text.AppendFormat("{0}. {1}  {2}", ++rank, name, rec.point);
		}
		return text.ToString();
	}

	void Update()
	{
		// the shop server resurrected the local PC: the resurrect menu is done
		if (null == _resurrectMenu || !_resurrectMenu.active)
			return;
		Transform pc = ObjectManager.Instance.GetLocalPC();
		TorchCharacterController controller = (null != pc) ? pc.GetComponent<TorchCharacterController>() : null;
		if (null != controller && !controller.IsDeadReserved())
			showMenu(null);
	}

	void OnClickBackButton(Transform ctrl)
	{
		// Only the pause menu closes on back; the resurrect menu needs one of its buttons.
		if (_pauseMenu.active)
			showMenu(null);
	}

	void OnBtnResume()
	{
		showMenu(null);
	}

	// the shop server takes the gem and resurrects the PC (ShopClient), or refuses: not enough gem
	void OnBtnResurrect()
	{
		// A request that cannot be sent closes the menu. ShowResurrectFail then opens it again
		// when the player presses OK.
		if (null == ShopClient.Instance || !ShopClient.Instance.SendResurrectReq()) {
			showMenu(null);
			BossRaidContext.Instance.ShowResurrectFail();
			return;
		}
		TorchSpinner.Instance.ShowSpinner(true);
	}

	// out of the raid, to the boss raid menu
	void OnBtnExit()
	{
		showMenu(null);
		Network.Instance.SendLeaveRoom();
		MenuManager.BackToMainMenu("bossraid");
	}
}
