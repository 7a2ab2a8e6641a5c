/*
 * Counts elapsed time once the previous trigger passes and can show the remaining time on the
 * shared UI timer button. In offline mode it marks itself as triggered when the elapsed time
 * reaches _expireTime. triggerActions runs every frame either way.
 */
using UnityEngine;
using Network = obritia.Game.Network;

public class TorchTimeTrigger : TorchTrigger {

    public float _expireTime;
    public bool _showTimer;

    private float _elapsed;
    private bool _expired;
    private UIButton _btnTimer;
    private TorchPCLocalController _pcController;
    protected static UIRootController _uiController = null;

    void Start() {
        if (null == UIManager.instance)
            return;

        if (null == _uiController)
        {
            Camera uiCamera = UIManager.instance.uiCameras[0].camera;
            if (null == uiCamera)
            {
                TorchLogger.LogError("invalid ui camera setting");
                return;
            }
            _uiController = uiCamera.GetComponent<UIRootController>();
        }

        if (null == _pcController)
        {
            Transform pcTransform = ObjectManager.Instance.GetLocalPC();
            _pcController = pcTransform.GetComponent<TorchPCLocalController>();
        }
    }

    /// <summary>
    /// Hides and clears the shared timer button when this trigger is disabled.
    /// </summary>
    void OnDisable() {
        if (_showTimer && _btnTimer) {
            _btnTimer.gameObject.SetActiveRecursively(false);
            _btnTimer.Text = string.Empty;
        }
    }
    
    void Update()
    {
        if (!isPrevTriggered())
            return;

        if (_showTimer) {
            if (null == _btnTimer)
                _btnTimer = _uiController._btnTimer;

            _btnTimer.gameObject.SetActiveRecursively(true);  // 일단 켜고 봄

            // Uses the elapsed time from the previous frame, because isExpired adds this frame's
            // delta afterwards. With _expireTime 90 and 15.4 elapsed, 74.6 left shows as 1 minute
            // 14 seconds.
            float leftTime = _expireTime - _elapsed;
            if (leftTime < 0) leftTime = 0;
            string strTimerMsg = string.Format(TorchStringTable.Instance.GetString("min_sec", true),
                                   (int)leftTime / 60, (int)leftTime % 60);
            _btnTimer.Text = TorchStringTable.Instance.GetString("remain_time", true) + " " + strTimerMsg;
            // The PC's attackTime grows only while the timer is shown.
            _pcController._gameResult.attackTime += Time.deltaTime;
        }

        if (isExpired())
        {
            if (Network.Instance._offlineMode)
                _triggered = true;
        }

        triggerActions();
    }

    private bool isExpired()
    {
        if (_expired)   // 최초 한번만 true 가 되서 다시 false 로 돌아오지 않음
            return true;

        // Elapsed time grows only while Update reaches this call, which is after the previous
        // trigger has passed.
        _elapsed += Time.deltaTime;
        if (_elapsed >= _expireTime)
        {
            _expired = true;
            return true;
        }

        return false;
    }
}
