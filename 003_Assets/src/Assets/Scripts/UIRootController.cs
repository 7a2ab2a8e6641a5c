using UnityEngine;

// the root of the UI, on the UI camera; opens the modal dialogs in front of it
public class UIRootController : MonoBehaviour
{
	private const string SIMPLE_MODAL_DIALOG_PREFAB = "Dialog_SimpleModal";
	private const string LARGE_MODAL_DIALOG_PREFAB = "Dialog_LargeModal";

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
		if (null == prefab) {
			TorchLogger.LogError("UIRootController: cannot load " + prefabName);
			return null;
		}

		if (null == parent)
			parent = UIManager.instance.uiCameras[0].camera.transform;

		GameObject dialogObj = Instantiate(prefab) as GameObject;
		dialogObj.transform.parent = parent;
		dialogObj.transform.localPosition = Vector3.forward * distance;
		dialogObj.transform.localRotation = Quaternion.identity;

		return dialogObj.GetComponent<ModalDialogController>();
	}

	// shows or hides a dialog in front of the UI
	public static void ShowLikeModal(Transform dialog, bool isShow = true)
	{
		dialog.gameObject.SetActiveRecursively(isShow);
	}
}
