/*
 * Drives a modal PvP room dialog with three phases: an entry screen, a create-room option screen
 * and a join-by-option screen. Show parents it to the first UI camera, enters the entry phase and
 * registers the back handler. The button handlers switch _currPhase and call updateUI, which swaps
 * the two root panels and resets the map index and mode for the new phase. The mode buttons and
 * the map arrows edit _curOptionMode and _optionMap._currSelectIndex, and UpdateRoomOptions
 * redraws from those two values. OnBtnStart and CreateRandomRoomByCurrSettings read the same state
 * and pass it to RoomListMenuController.SendEnterRoomEx.
 */
using UnityEngine;
using obritia.Shop;
using obritia.Game;

public class EnterRoomDialog : MonoBehaviour
{
    enum EnterRoomPhase
    {
        Phase_EnterRoomEntry
        , Phase_CreateRoom
        , Phase_JoinRoomOption
    }
    /// <summary>
    /// Groups a cycling selector: two arrow buttons, a label, and the selected index, which is
    /// hidden from the inspector and written only by the dialog code.
    /// </summary>
    [System.Serializable]
    public class RoomOptionUIContext
    {
        public UIButton _prev; // change option
        public UIButton _next; // change option
        public SpriteText _optionName;
        [HideInInspector] public int _currSelectIndex;

        /// <summary>
        /// Both arrows get the same delegate, so the handler has to tell them apart by the tapped
        /// object, as OnBtnOptionMap does.
        /// </summary>
        public void SetInputHandler(EZInputDelegate del)
        {
            _prev.SetInputDelegate(del);
            _next.SetInputDelegate(del);
        }
    }

    public Transform _createRoomOrJoinOptionDialog;
    public Transform _enterRoomRoot;
    public Transform _btnStartGame;
    public Transform _btnMapImage;

    // index of common
    public SpriteText _createRoomOrJoinOptionDialogTitle;
    public SpriteText _enterRoomRootTitle;

    // index of entry phase dialog components
    public UIButton _btnEnterRoomRootCreateRoom;
    public UIButton _btnEnterRoomRootJoinRoom;
    public UIButton _btnEnterRoomRootOption;
    public SpriteText _textOptionMode;
    public SpriteText _textOptionMap;

    // index of create or join option dialog components
    public RoomOptionUIContext _optionMap; // information of map

    public UIButton _btnOptionRandom;
    public UIButton _btnOptionDeathMatch;
    public UIButton _btnOptionJuggernaut;

    /// <summary>
    /// UI mode, one of the OptionMode constants below; RoomListMenuController.GetModeRoomType turns
    /// it into a room-type number.
    /// </summary>
    public int _curOptionMode;

    /// <summary>
    /// Set only by ShowCreateRoomFriendlyMatch and never cleared here; while true, OnBtnStart sends
    /// the friendly-match request and OnBtnClosePopUp destroys the dialog instead of going back to
    /// the entry phase.
    /// </summary>
    bool _isCreateRoomFriendlyMatch = false;

    private EnterRoomPhase _currPhase;

    const int OptionModeRandom = 0;
    const int OptionModeDeathMatch = 1;
    const int OptionModeJuggernaut = 2;

    /// <summary>
    /// Room-type numbers compared with GetModeRoomType's result and cast to RoomType; the two
    /// random values are never sent as they are, because OnBtnStart and
    /// CreateRandomRoomByCurrSettings replace them.
    /// </summary>
    const int RoomTypeRandom = 0;
    const int RoomTypeRandomAll = 100;
    const int RoomTypeDeathMatch = 2;
    const int RoomTypeBlitz = 6;
    const uint BlitzMapIndex = 302;

    void Awake()
    {
        _optionMap.SetInputHandler(OnBtnOptionMap);

        _enterRoomRootTitle.Text = TorchStringTable.Instance.GetString("pvp_match_mode");
        _btnEnterRoomRootCreateRoom.Text = TorchStringTable.Instance.GetString("create_room");
        _btnEnterRoomRootJoinRoom.Text = TorchStringTable.Instance.GetString("enter_room");
        _btnEnterRoomRootOption.Text = TorchStringTable.Instance.GetString("search_option");

        _btnOptionRandom.Text = TorchStringTable.Instance.GetString("random");
        _btnOptionDeathMatch.Text = TorchStringTable.Instance.GetString("stage_deathmatch");
        _btnOptionJuggernaut.Text = TorchStringTable.Instance.GetString("stage_deathmatch_juggernaut");
        _textOptionMap.Text = TorchStringTable.Instance.GetString("map_name");

        _textOptionMode.Text = TorchStringTable.Instance.GetString("game_type");
    }

    /// <summary>
    /// Show(true) sets the entry phase and OnBtnCreateRoom then moves to the create phase; the flag
    /// is set last, so it only affects later actions such as OnBtnStart.
    /// </summary>
    public void ShowCreateRoomFriendlyMatch() 
    {
        Show (true);
        OnBtnCreateRoom();

        _isCreateRoomFriendlyMatch = true;
    }

    public void Show(bool isShow)
    {
        if (isShow)
        {
            // Parented to the first UI camera, three units in front of it, so the dialog is drawn
            // in that camera's space.
            transform.parent = UIManager.instance.uiCameras[0].camera.transform;
            transform.localPosition = Vector3.forward * 3.0f;
            transform.localRotation = Quaternion.identity;

            UIRootController.ShowLikeModal(transform, true);

            _currPhase = EnterRoomPhase.Phase_EnterRoomEntry;

            updateUI();

            // Registers OnClickBackButton so the back key can close this dialog while it is the
            // top-most control.
            UIManager.instance.SetTopMostCtrl(transform, OnClickBackButton);
        }
        else
        {
            // Hiding destroys the dialog, so this instance cannot be shown again afterwards.
            OnBtnExit();
        }
    }

    void OnBtnCreateRoom()
    {
        _currPhase = EnterRoomPhase.Phase_CreateRoom;

        // updateUI resets the map index to 1 and the mode to death match for the create phase;
        // OnBtnOptionDeathMatch then lights the matching mode button.
        updateUI();
        OnBtnOptionDeathMatch();
    }

    void OnBtnJoinRoom()
    {
        // Quick join skips the option screen and sends the request at once with room number 0.
        RoomListMenuController.Instance.SendEnterRoom( 0u, true, false );
    }

    void OnBtnJoinRoomOption()
    {
        _currPhase = EnterRoomPhase.Phase_JoinRoomOption;

        // updateUI sets index 0 and random mode for the join phase; OnBtnOptionRandom then lights
        // the random button.
        updateUI();
        OnBtnOptionRandom();
    }

    void OnBtnStart()
    {
        int myType = RoomListMenuController.Instance.GetModeRoomType(_curOptionMode);
        // Random types are sent as death match with the last flag true; for example a mode mapping
        // to 100 goes out as room type 2 with true, while a mode mapping to 6 goes out as 6 with
        // false.
        bool bPickedItemsDrop = myType == RoomTypeRandom || myType == RoomTypeRandomAll ? true : false;

        // The friendly flag takes priority over the phase, and in the entry phase without it no
        // request is sent. The three requests differ in the second and third booleans, and the
        // join request passes zero for player count, time limit and target score.
        if ( _isCreateRoomFriendlyMatch )
            RoomListMenuController.Instance.SendEnterRoomEx( 0, false, true, (uint)RoomListMenuController.Instance.GetMapIndex(_optionMap._currSelectIndex), RoomListMenuController.Instance._maxPlayerCount, RoomListMenuController.Instance._timeLimitInMinutes, RoomListMenuController.Instance._targetScore, (RoomType)(bPickedItemsDrop ? RoomTypeDeathMatch : myType), bPickedItemsDrop );

        else if ( _currPhase == EnterRoomPhase.Phase_CreateRoom ) 
            RoomListMenuController.Instance.SendEnterRoomEx( 0, false, false, (uint)RoomListMenuController.Instance.GetMapIndex(_optionMap._currSelectIndex), RoomListMenuController.Instance._maxPlayerCount, RoomListMenuController.Instance._timeLimitInMinutes, RoomListMenuController.Instance._targetScore, (RoomType)(bPickedItemsDrop ? RoomTypeDeathMatch : myType), bPickedItemsDrop );

        else if ( _currPhase == EnterRoomPhase.Phase_JoinRoomOption ) 
            RoomListMenuController.Instance.SendEnterRoomEx( 0, true, false, (uint)RoomListMenuController.Instance.GetMapIndex(_optionMap._currSelectIndex), 0, 0, 0, (RoomType)(bPickedItemsDrop ? RoomTypeDeathMatch : myType), bPickedItemsDrop );


    }

    void UpdateRoomOptions()
    {
        // The label shows the name of the map index that the controller derives from the selected
        // position.
        _optionMap._optionName.Text = RoomListMenuController.Instance.GetMapName((uint)RoomListMenuController.Instance.GetMapIndex(_optionMap._currSelectIndex));

        // The modulo keeps the picture index within the option count; cases 0 to 3 set the main
        // texture offset to half steps on each axis, and any other value leaves the offset at
        // zero.
        int displayIdx = _optionMap._currSelectIndex % RoomListMenuController.Instance._mapOptions.Length;

        Vector2 texOffset = Vector2.zero;
        switch (displayIdx)
        {
        case 0:
            texOffset.x = 0.0f;
            texOffset.y = 0.5f;
            break;
        case 1:
            texOffset.x = 0.5f;
            texOffset.y = 0.5f;
            break;
        case 2:
            texOffset.x = 0.0f;
            texOffset.y = 0.0f;
            break;
        case 3:
            texOffset.x = 0.5f;
            texOffset.y = 0.0f;
            break;
        }
        _btnMapImage.renderer.material.SetTextureOffset("_MainTex", texOffset);

        // Juggernaut locks the map: OnBtnOptionJuggernaut sets index 2 and the arrows are hidden
        // so it cannot be changed.
        if ( _curOptionMode == OptionModeJuggernaut ) 
        {
            _optionMap._prev.gameObject.SetActiveRecursively(false);
            _optionMap._next.gameObject.SetActiveRecursively(false);
        }
        else
        {
            _optionMap._prev.gameObject.SetActiveRecursively(true);
            _optionMap._next.gameObject.SetActiveRecursively(true);
        }
    }

    void OnBtnOptionMap(ref POINTER_INFO ptr)
    {
        // Only taps count; other pointer events on the arrows are ignored.
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP)
            return;

        bool isCreateRoomPhase = _currPhase == EnterRoomPhase.Phase_CreateRoom;

        // In the create phase index 0 is skipped, so the wrap runs from 1 to max; joins may pick
        // 0. With four map options, next from 3 wraps to 1 when creating and to 0 when joining,
        // and prev from 1 wraps to 3 when creating.
        int minIdx = isCreateRoomPhase ? 1 : 0;
        int maxIdx = RoomListMenuController.Instance._mapOptions.Length-1;

        // Any target other than the prev arrow is treated as next.
        UIButton btn = (UIButton)ptr.targetObj;
        if (btn == _optionMap._prev)
        {
            _optionMap._currSelectIndex--;
            if (_optionMap._currSelectIndex < minIdx)
                _optionMap._currSelectIndex = maxIdx;
        }
        else 
        {
            _optionMap._currSelectIndex++;
            if (_optionMap._currSelectIndex > maxIdx)
                _optionMap._currSelectIndex = minIdx;
        }

        UpdateRoomOptions();
    }

    void OnClickBackButton(Transform topMostCtrl)
    {
        // The back key only closes this dialog when it is the top-most control.
        if (transform == topMostCtrl)
            OnBtnExit();
    }

    void OnBtnExit()
    {
        DestroyDialog();
    }

    /// <summary>
    /// Drops the modal state and the back-key registration without destroying the object;
    /// DestroyDialog adds the destroy.
    /// </summary>
    public void Hide()
    {
        UIRootController.ShowLikeModal(transform, false);
        UIManager.instance.RemoveTopMostCtrl(transform);
    }

    public void DestroyDialog()
    {
        Hide( );
        GameObject.Destroy(gameObject);
    }

    public void CreateRandomRoomByCurrSettings()
    {   
        int myType = RoomListMenuController.Instance.GetModeRoomType(_curOptionMode);
        if ( myType == RoomTypeRandom || myType == RoomTypeRandomAll )
        {
            // Range(0, 100) yields 0 to 99, so even and odd values give death match and blitz with
            // equal odds.
            if (Random.Range(0, 100) % 2 == 0)
                myType = RoomTypeDeathMatch;
            else
                myType = RoomTypeBlitz;
        }
        // The chosen type is stored in JDConfig before the map is picked, and the Blitz test below
        // reads it back from there.
        JDConfig.Instance._roomType = (RoomType)myType;

        uint nMap = 0;
        // Blitz always uses its fixed map index; other types use the selected map, and a map index
        // of 0 is replaced by a random map from the controller.
        if (JDConfig.Instance._roomType == (RoomType)RoomTypeBlitz)
        {
            nMap = BlitzMapIndex;
        }
        else
        {
            nMap = (uint)RoomListMenuController.Instance.GetMapIndex(_optionMap._currSelectIndex); 
            if (nMap == 0)
                nMap = (uint)RoomListMenuController.Instance.GetRandomMapIndex();
        }

        // Unlike OnBtnStart, this request always passes false as the last argument and never sends
        // a random room type.
        RoomListMenuController.Instance.SendEnterRoomEx( 0, false, false, nMap,  RoomListMenuController.Instance._maxPlayerCount, 
                                                                    RoomListMenuController.Instance._timeLimitInMinutes, RoomListMenuController.Instance._targetScore, JDConfig.Instance._roomType, false );


    }

    void OnBtnClosePopUp()
    {
        // A friendly-match dialog has no entry screen to go back to, so closing destroys it;
        // otherwise an option phase returns to the entry screen, and closing from the entry screen
        // does nothing.
        if ( _isCreateRoomFriendlyMatch )
            DestroyDialog();

        else if ( _currPhase != EnterRoomPhase.Phase_EnterRoomEntry )
        {
            _currPhase = EnterRoomPhase.Phase_EnterRoomEntry;
            updateUI();
        }
    }

    private void SetRoomDefaultOption()
    {
        // Phases other than join and create leave the index and mode unchanged.
        if (_currPhase == EnterRoomPhase.Phase_JoinRoomOption)
        {
            _optionMap._currSelectIndex = 0;
            _curOptionMode = OptionModeRandom;
        }
        else if (_currPhase == EnterRoomPhase.Phase_CreateRoom)
        {
            _optionMap._currSelectIndex = 1;
            _curOptionMode = OptionModeDeathMatch;
        }
    }

    private void updateUI()
    {
        // Exactly one of the two root panels is active. In the join phase the start button and
        // title use the search and enter_room strings; in the create phase they use create and
        // create_room.
        if (_currPhase == EnterRoomPhase.Phase_EnterRoomEntry)
        {
            _enterRoomRoot.gameObject.SetActiveRecursively(true);
            _createRoomOrJoinOptionDialog.gameObject.SetActiveRecursively(false);
        }
        else
        {
            _enterRoomRoot.gameObject.SetActiveRecursively(false);
            _createRoomOrJoinOptionDialog.gameObject.SetActiveRecursively(true);

            var btn = _btnStartGame.GetComponent<UIButton>();
            if (null != btn)
                btn.Text = TorchStringTable.Instance.GetString(_currPhase == EnterRoomPhase.Phase_JoinRoomOption ? "search" : "create");

            _createRoomOrJoinOptionDialogTitle.Text = TorchStringTable.Instance.GetString(_currPhase == EnterRoomPhase.Phase_JoinRoomOption ? "enter_room" : "create_room");

            // Each call in an option phase resets the selection to the phase defaults before
            // redrawing, so earlier choices are not kept across phase changes.
            SetRoomDefaultOption();
            UpdateRoomOptions();
        }
    }

    /// <summary>
    /// Marks a mode button as chosen by showing its img_lamp child and drawing its label white, or
    /// as not chosen by hiding the lamp and drawing the label gray.
    /// </summary>
    private void showOptionButton(UIButton btn, bool isShow)
    {
        Transform lampImg = UnityUtil.FindChild(btn.transform, "img_lamp");
        lampImg.gameObject.SetActiveRecursively(isShow);

        if (isShow)
            btn.spriteText.SetColor(Color.white);
        else
            btn.spriteText.SetColor(Color.gray);
    }

    void OnBtnOptionRandom()
    {
        // Each mode handler lights one button, dims the other two, stores the mode and redraws the
        // map options.
        showOptionButton(_btnOptionRandom, true);
        showOptionButton(_btnOptionDeathMatch, false);
        showOptionButton(_btnOptionJuggernaut, false);
        _curOptionMode = OptionModeRandom;
        UpdateRoomOptions();
    }

    void OnBtnOptionDeathMatch()
    {
        showOptionButton(_btnOptionRandom, false);
        showOptionButton(_btnOptionDeathMatch, true);
        showOptionButton(_btnOptionJuggernaut, false);
        _curOptionMode = OptionModeDeathMatch;
        UpdateRoomOptions();
    }

    void OnBtnOptionJuggernaut()
    {
        showOptionButton(_btnOptionRandom, false);
        showOptionButton(_btnOptionDeathMatch, false);
        showOptionButton(_btnOptionJuggernaut, true);
        _curOptionMode = OptionModeJuggernaut;
        _optionMap._currSelectIndex = 2;
        UpdateRoomOptions();
    }
};
