using System.Collections;
using UnityEngine;
using obritia.Game;

// the auto save of an account-based player: what changed is sent to the shop server as the account's
// save data (SaveCharDataReq, autoSave), with the auto-save mark shown for a moment
public class AutoSaveManager : MonoBehaviour
{
	private const float MARK_TIME = 2.0f;		// 자동 저장 표시가 보이는 시간

	private static AutoSaveManager _instance = null;
	public static AutoSaveManager Instance { // singleton
		get { if (_instance == null) {
			_instance = FindObjectOfType(typeof(AutoSaveManager)) as AutoSaveManager;

			// Creates its own object when none exists, and Awake then keeps that object across
			// scenes.
			if (_instance == null) {
				GameObject container = new GameObject("AutoSaveManager");
				_instance = container.AddComponent<AutoSaveManager>();
			}
		}
		return _instance; }
	}

	private bool _dirty = false;
	private GameObject _mark = null;		// 자동 저장 표시

	void Awake()
	{
		_instance = this;
		DontDestroyOnLoad(gameObject);

		_mark = new GameObject("img_autosave");
		_mark.transform.parent = transform;
		_mark.AddComponent<UIButton>();
		// Hidden until a save goes through.
		_mark.SetActiveRecursively(false);
	}

	void OnDestroy()
	{
		// Only the registered instance clears the field, so destroying a stray copy leaves the
		// singleton intact.
		if (this == _instance)
			_instance = null;
	}

	// there is a change the server has not got yet
	public bool IsDirty()
	{
		return _dirty;
	}

	public void SetDirty()
	{
		_dirty = true;
	}

	// sends the save data now (with a stage's result when stageNo is given); showMark shows the auto-save mark.
	// When it cannot be sent, the change stays to be sent next time.
	public void Show(bool showMark = true, uint stageNo = 0, JDSaveData_v1.PerStageInfo.Rank rank = JDSaveData_v1.PerStageInfo.Rank.E)
	{
		bool tooLargeData = false;
		if (null == ShopClient.Instance || !ShopClient.Instance.SendSaveDataReq(null, ref tooLargeData, true, null, stageNo, rank)) {
			TorchLogger.Log("[AutoSave] not sent" + (tooLargeData ? " (too large)" : string.Empty));
			// Kept dirty so that a later Show retries the send. No mark is shown for a failed
			// send.
			_dirty = true;
			return;
		}
		_dirty = false;

		if (showMark) {
			// Stopped first so that a save during a showing mark gives it a fresh two seconds
			// instead of hiding early.
			StopCoroutine("Process_ShowMark");
			StartCoroutine("Process_ShowMark");
		}
	}

	IEnumerator Process_ShowMark()
	{
		_mark.SetActiveRecursively(true);
		yield return new WaitForSeconds(MARK_TIME);
		_mark.SetActiveRecursively(false);
	}
}
