// Stand-in for EZ GUI's UIManager (as the game's copy of the library has it): the UI cameras and
// the stack of topmost controls; the back button (Escape) calls the topmost control's delegate
// (while topmost control is enabled).
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class EZCameraSettings
{
	public Camera camera;
}

public class UIManager : MonoBehaviour
{
	public delegate void OnTopMostCtrlChanged(Transform topMostCtrl);

	private static UIManager s_Instance = null;

	// the aspect ratio the UI is laid out for (the game's copy of the library)
	public static float _defaultAspectRatio = 800f / 480f;

	// off: the back button goes to no topmost control
	private bool _topMostEnabled = true;

	public EZCameraSettings[] uiCameras = new EZCameraSettings[0];

	private readonly List<KeyValuePair<Transform, OnTopMostCtrlChanged>> _topMostCtrls = new List<KeyValuePair<Transform, OnTopMostCtrlChanged>>();

	public static UIManager instance
	{
		get {
			if (s_Instance == null)
				s_Instance = FindObjectOfType(typeof(UIManager)) as UIManager;
			return s_Instance;
		}
	}

	void Awake()
	{
		if (s_Instance == null)
			s_Instance = this;
	}

	public void SetTopMostCtrl(Transform ctrl, OnTopMostCtrlChanged onBackButton)
	{
		RemoveTopMostCtrl(ctrl);
		_topMostCtrls.Add(new KeyValuePair<Transform, OnTopMostCtrlChanged>(ctrl, onBackButton));
	}

	public void RemoveTopMostCtrl(Transform ctrl)
	{
		_topMostCtrls.RemoveAll(p => p.Key == ctrl);
	}

	public void EnableTopMostControl(bool enable)
	{
		_topMostEnabled = enable;
	}

	void Update()
	{
		if (!_topMostEnabled || !Input.GetKeyDown(KeyCode.Escape))
			return;
		_topMostCtrls.RemoveAll(p => p.Key == null);
		if (_topMostCtrls.Count == 0)
			return;
		KeyValuePair<Transform, OnTopMostCtrlChanged> top = _topMostCtrls[_topMostCtrls.Count - 1];
		if (top.Value != null)
			top.Value(top.Key);
	}
}
