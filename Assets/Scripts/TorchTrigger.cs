using UnityEngine;

// a stage trigger: it fires once its condition holds (the subclass sets _triggered), after the triggers
// before it (_prevTriggers) have fired, and then does its actions once: shows the objects it activates and,
// when it ends the game, tells the stage's game result (the success or the failure) and stops the
// stage's triggers
public class TorchTrigger : MonoBehaviour
{
	public enum GameEndAction
	{
		e_None,
		e_Success,
		e_Fail,
	}

	public TorchTrigger[] _prevTriggers = new TorchTrigger[0];
	public GameObject[] _activateObjs = new GameObject[0];
	public GameEndAction _gameEnd = GameEndAction.e_None;
	public float _resultShowDelay = 3.0f;

	protected bool _triggered = false;
	private bool _actionDone = false;

	public bool IsTriggered()
	{
		return _triggered;
	}

	// the triggers before this one have fired (there are none)
	protected bool isPrevTriggered()
	{
		foreach (TorchTrigger prev in _prevTriggers) {
			// null entries count as fired.
			if (null != prev && !prev.IsTriggered())
				return false;
		}
		return true;
	}

	protected void triggerActions()
	{
		if (!_triggered || _actionDone)
			return;
		// set before the actions, so they run once even if they come back here.
		_actionDone = true;

		foreach (GameObject obj in _activateObjs) {
			if (null != obj)
				obj.SetActiveRecursively(true);
		}

		if (GameEndAction.e_None == _gameEnd)
			return;

		// this disables this trigger too, so no trigger runs Update again after the game ends.
		foreach (TorchTrigger trigger in FindObjectsOfType(typeof(TorchTrigger)))
			trigger.enabled = false;

		TorchGameResult gameResult = FindObjectOfType(typeof(TorchGameResult)) as TorchGameResult;
		if (null == gameResult) {
			TorchLogger.LogError("[Trigger] no TorchGameResult in the stage");
			return;
		}
		// any end other than e_Success, i.e. e_Fail, is told as a failure.
		gameResult.NoticeGameEnd(GameEndAction.e_Success == _gameEnd, _resultShowDelay);
	}
}
