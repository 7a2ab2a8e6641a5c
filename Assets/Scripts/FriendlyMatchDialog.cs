/*
 * Shows a two-step friendly-match dialog: the first screen offers create or enter, and choosing
 * enter swaps in a room-number field and a confirm button. _enterRoomSelected decides which
 * controls updateUI shows and is reset to false on each Show(true). Creating closes this dialog
 * and asks RoomListMenuController for the create dialog; entering parses the typed number and
 * sends it to the same controller.
 */
using UnityEngine;

public class FriendlyMatchDialog : MonoBehaviour
{
    public SpriteText _title;

    public UIButton _btnCreateFriendlyRoom;
    public UIButton _btnEnterFriendlyRoom;
    public UIButton _btnConfirmEnterFriendlyRoom;
    public UITextField _editRoomNo;
    public SpriteText _textEnterRoomDesc;

    bool _enterRoomSelected = false;

    // Use this for initialization
    void Awake()
    {
        _title.Text = TorchStringTable.Instance.GetString("friendly_room");
        _btnCreateFriendlyRoom.Text = TorchStringTable.Instance.GetString("create_room");
        _btnEnterFriendlyRoom.Text = TorchStringTable.Instance.GetString("enter_room");
        _btnConfirmEnterFriendlyRoom.Text = TorchStringTable.Instance.GetString("enter_room");
        
        _textEnterRoomDesc.Text = TorchStringTable.Instance.GetString("friendly_room_desc");
    }

    public void Show(bool isShow)
    {
        if (isShow)
        {
            transform.parent = UIManager.instance.uiCameras[0].camera.transform;
            transform.localPosition = Vector3.forward * 3.0f;
            transform.localRotation = Quaternion.identity;

            UIRootController.ShowLikeModal(transform, true);

            _enterRoomSelected = false;

            updateUI();
            UIManager.instance.SetTopMostCtrl(transform, OnClickBackButton);
        }
        else
        {
            OnBtnExit();
        }
    }

    void OnBtnCreateRoom()
    {
        // Exit runs before the request, so this dialog's modal state and back-key registration are
        // removed before the next dialog opens.
        OnBtnExit();

        RoomListMenuController.Instance.CreateFriendlyMatchDlg();
    }

    void OnBtnEnterRoom()
    {
        // The same handler serves both steps: the first tap only reveals the number field, the
        // next tap submits it.
        if (_enterRoomSelected)
        {
            uint roomNumber = 0;
            // A failed parse leaves roomNumber at 0, so an empty field, text such as abc, or a
            // typed 0 all show the cannot-find-room popup.
            uint.TryParse(_editRoomNo.Text, out roomNumber);
            if (roomNumber == 0)
            {
                ErrorPopup.ShowCannotFindRoom();
            }
            else
            {
                RoomListMenuController.Instance.SendEnterRoom(roomNumber, false, true);
            }
        }
        else
        {
            _enterRoomSelected = true;
            updateUI();
        }
    }

    void OnClickBackButton(Transform topMostCtrl)
    {
        if (transform == topMostCtrl)
            OnBtnExit();
    }

    void OnBtnExit()
    {
        // Exit always ends with destroying the object after dropping the modal state and back-key
        // registration.
        UIRootController.ShowLikeModal(transform, false);
        UIManager.instance.RemoveTopMostCtrl(transform); 

        GameObject.Destroy(gameObject);
    }

    private void updateUI()
    {
        _editRoomNo.gameObject.SetActiveRecursively(_enterRoomSelected);
        _btnConfirmEnterFriendlyRoom.gameObject.SetActiveRecursively(_enterRoomSelected);

        _btnCreateFriendlyRoom.gameObject.SetActiveRecursively(!_enterRoomSelected);
        _btnEnterFriendlyRoom.gameObject.SetActiveRecursively(!_enterRoomSelected);

        if (_enterRoomSelected)
        {
            _textEnterRoomDesc.Text = TorchStringTable.Instance.GetString("enter_room_no");
        }
        else
        {
            _textEnterRoomDesc.Text = TorchStringTable.Instance.GetString("friendly_room_desc");
        }
    }
}
