/*
 * Runs the waiting-room screen: it builds the room's dialogs, binds their widgets, forwards button
 * clicks to a shared WaitingRoomController, and keeps which panels and buttons are visible in line
 * with the controller's mode and the local player's role. Setup is split across two hooks:
 * OnPreInit fetches the controller and creates every dialog, then OnPostInit binds widgets, wires
 * click handlers, fills the UI, registers this root with the controller and sends a room-id
 * request. After that the controller and dialog events call back into UpdateUI and UpdateState to
 * redraw. Each frame Update ticks WaitRoomWorld when one exists, scrolls the music-name label as a
 * marquee and reapplies the offline-mode hiding of the switch buttons.
 */
using System.Collections.Generic;
using System.Linq;
using Activities;
using ActivityControllers;
using DanceGame;
using Gameplay;
using ListItems;
using UnityEngine;

/// <summary>
/// Root of the waiting-room UI; it reads room data from the controller and RoomState and sends no
/// gameplay logic of its own beyond the request in OnPostInit and the controller calls in its click
/// handlers.
/// </summary>
public class UIWaitingRoomRoot : MBRootBase
{
    #region Constants

    private const string START_GAME_STRING = "Start";
    private const string READY_GAME_STRING = "Ready";
    private const string CANCEL_READY_STRING = "Cancel";
    /// <summary>
    /// Width in characters of the visible window that _UpdateMusicNameLabel cuts from the padded
    /// music name.
    /// </summary>
    private const int MUSIC_NAME_MAX_LENGTH = 10;

    #endregion Constants

    #region Members

    /// <summary>
    /// Shared controller for the room; set in OnPreInit, given this root in OnPostInit and cleared
    /// of it again in OnDestroy.
    /// </summary>
    private WaitingRoomController _controller;

    private MBDlgBase _dlgWaitingRoom;
    private MBDlgBase _dlgStartGame;
    private MBDlgBase _dlgBack;
    private MBDlgBase _dlgStartChapter;
    private MBDlgBase _dlgStartArena;
    /// <summary>
    /// Dialog anchored next to an energy sprite of the chapter or arena start dialog by
    /// ShowSubchapterBeginCounter.
    /// </summary>
    private UIWaitingRoomChapterInfoDlg _dlgSubchapterInfo;
    private UIWaitingRoomJoyStick _dlgJoyStick;
    private UIWaitingRoomChooseTeam _dlgChooseTeam;
    private UIWaitingRoomMeetingDlg _dlgMeet;
    private UILabel _labelStart;
    private UILabel _labelMusicName;
    private UILabel _labelGameMode;
    private UILabel _labelRoomType;
    /// <summary>
    /// Digit sprites for the room id, most significant first after _InitDlgWaitingRoom reverses
    /// them; the three null slots here remain only when the title dialog was not created, so
    /// SetRoomID's check on slot 0 skips drawing.
    /// </summary>
    private GameObject[] _gosRoomID = new GameObject[3];
    /// <summary>
    /// Its length of six fixes how many Sprite_star1..Sprite_star6 items are read and how many
    /// stars SetMusicDifficulty can light.
    /// </summary>
    private UISprite[] _spritesDifficulty = new UISprite[6];

    private UICtrlGroup _groupChapterStartHost;
    private UICtrlGroup _groupChapterStartGuest;
    private GameObject _buttonChapterReady;
    private GameObject _buttonChapterCancel;
    private GameObject _buttonChapterInvite;
    private GameObject _buttonChapterStart;
    private GameObject _groupEnergy;
    private GameObject _buttonChapterAddEnergy;
    private UILabel _labelChapterEnergyMax;
    private UILabel _labelChapterEnergy;
    private ModeToggle _spectateSwitchChapterHost;
    private ModeToggle _spectateSwitchChapterGuest;

    private UICtrlGroup _groupArenaStartHost;
    private UICtrlGroup _groupArenaStartGuest;
    private GameObject _buttonArenaReady;
    private GameObject _buttonArenaCancel;
    private GameObject _buttonArenaInvite;
    private GameObject _buttonArenaStart;
    private GameObject _groupArenaEnergy;
    private GameObject _groupArenaBuff;
    private GameObject _buttonArenaAddEnergy;
    private GameObject _buttonArenaAddBuff;
    private UILabel _labelArenaEnergyMax;
    private UILabel _labelArenaEnergy;
    private UILabel _labelArenaBuffMax;
    private UILabel _labelArenaBuff;
    private ModeToggle _spectateSwitchArenaHost;
    private ModeToggle _spectateSwitchArenaGuest;

    private UICtrlGroup _groupStartHost;
    private UICtrlGroup _groupStartGuest;
    private UIImageButton _buttonSelectTeamGuest;
    private UIImageButton _buttonReady;
    private UIImageButton _buttonCancel;
    private UIImageButton _buttonSelectTeamHost;
    private UIImageButton _buttonStart;
    private UIImageButton _buttonSelectMusic;
    private UIImageButton _buttonSelectArena;
    private UIImageButton _buttonSelectMusicGuest;
    private UIImageButton _buttonSelectScene;
    private UIImageButton _buttonInvite;
    private UIImageButton _buttonSelectLevel;
    private UIImageButton _buttonSpectateHost;
    private UIImageButton _buttonSpectateGuest;
    private GameObject _goBtnSwitchTypeRight;
    private GameObject _goBtnSwitchTypeLeft;
    private GameObject _goSwitchToLeftNormal;
    private GameObject _goSwitchToRightNormal;
    private GameObject _goSwitchToCareer;
    private GameObject _goSwitchToArena;

    /// <summary>
    /// Set by ShowUIAtRightSide; UpdateState shows the host, guest, energy and buff groups only
    /// while it is true.
    /// </summary>
    private bool _showRightUI = true;

    /// <summary>
    /// Ten spaces of leading padding, the same as SetMusicName adds, so the marquee starts on an
    /// empty window.
    /// </summary>
    private string _musicName = "          ";
    /// <summary>
    /// Fractional scroll position in characters, advanced by time in _UpdateMusicNameLabel and
    /// wrapped at _musicName.Length.
    /// </summary>
    private float _musicNameAnimationCounter = 0f;
    /// <summary>
    /// Last character index written to the label; SetMusicName sets it to -1 so the next frame
    /// always rewrites the text.
    /// </summary>
    private int _musicNameAnimationIndex;

    #endregion Members

    #region MonoBehaviour Functions

    /// <summary>
    /// Unregisters this root from the controller so the controller stops calling into a destroyed
    /// UI; the null check covers a destroy before OnPreInit ran.
    /// </summary>
    private void OnDestroy()
    {
        if (_controller != null)
        {
            _controller.SetRoomRoot(null);
        }
    }

    #endregion MonoBehaviour Functions

    #region Overridden from MBRootBase

    /// <summary>
    /// Runs before OnPostInit, so the controller and every dialog exist when widgets are bound
    /// there.
    /// </summary>
    protected override void OnPreInit()
    {
        _controller = UIControllerManager.GetUIController<WaitingRoomController>("UIWaitingRoomController");
        _CreateUIDialog();
    }

    /// <summary>
    /// Order matters: widgets must be bound before handlers are attached to them and before
    /// UpdateUI writes to them, and the controller gets this root only once the UI can be drawn.
    /// </summary>
    protected override void OnPostInit()
    {
        _InitUIComponent();
        _RegisterEvent();
        UpdateUI();
        _controller.SetRoomRoot(this);

        // Asks for the room's logic id using the round value from RoomState; the reply is handled
        // outside this class.
        RequestSender.SendGetRoomLogicIdById(RoomState.GetInstance().GetRound());
    }

    #endregion Overridden from MBRootBase

    #region Private methods

    #region Create UI Dialog

    /// <summary>
    /// Creates every dialog; only some are kept in fields, the player, spectator and buff lists are
    /// created and left to run on their own.
    /// </summary>
    private void _CreateUIDialog()
    {
        _CreateDlgWaitingRoom();
        _CreateDlgStartGame();
        _CreateDlgJoyStick();
        _CreateDlgStartChapter();
        _CreateDlgStartArena();

        // create UIWaitingRoomMeetingDlg
        _CreateDlgMeet();

        // create player list dlg
        CreateDialog<UIWaitingRoomPlayerList>("dialog_playerlist");

        // create looker list dlg
        CreateDialog<UIWaitingRoomLookerList>("dialog_spectatorList");

        // create buff dlg
        CreateDialog<UIWaitingRoomBuffDlg>("dialog_buff");

        // create UIWaitingRoomChooseTeam
        _CreateDlgChooseTeam();

        // create UIWaitingRoomChapterInfoDlg
        _dlgSubchapterInfo = CreateDialog<UIWaitingRoomChapterInfoDlg>("dialog_levelInfo").GetComponent<UIWaitingRoomChapterInfoDlg>();
    }

    /// <summary>
    /// The _CreateDlg helpers share one pattern: create the dialog and keep its component only when
    /// an object came back, so a missing dialog leaves its field null and the later init step skips
    /// it.
    /// </summary>
    private void _CreateDlgWaitingRoom()
    {
        GameObject go = CreateDialog<MBDlgBase>("dialog_title");
        if (go != null)
        {
            _dlgWaitingRoom = go.GetComponent<MBDlgBase>();
        }
    }

    private void _CreateDlgStartGame()
    {
        GameObject go = CreateDialog<MBDlgBase>("dialog_start");
        if (go != null)
        {
            _dlgStartGame = go.GetComponent<MBDlgBase>();
        }
    }

    private void _CreateDlgStartChapter()
    {
        GameObject go = CreateDialog<MBDlgBase>("dialog_startChallenge");
        if (go != null)
        {
            _dlgStartChapter = go.GetComponent<MBDlgBase>();
        }
    }

    private void _CreateDlgStartArena()
    {
        GameObject go = CreateDialog<MBDlgBase>("dialog_startStarArena");
        if (go != null)
        {
            _dlgStartArena = go.GetComponent<MBDlgBase>();
        }
    }

    private void _CreateDlgJoyStick()
    {
        GameObject go = CreateDialog<UIWaitingRoomJoyStick>("dialog_joystick");
        if (go != null)
        {
            _dlgJoyStick = go.GetComponent<UIWaitingRoomJoyStick>();
        }
    }

    private void _CreateDlgChooseTeam()
    {
        GameObject go = CreateDialog<UIWaitingRoomChooseTeam>("dialog_chooseTeam");
        if (go != null)
        {
            _dlgChooseTeam = go.GetComponent<UIWaitingRoomChooseTeam>();
        }
    }

    private void _CreateDlgMeet()
    {
        GameObject go = CreateDialog<UIWaitingRoomMeetingDlg>("dialog_meet");
        if (go != null)
        {
            _dlgMeet = go.GetComponent<UIWaitingRoomMeetingDlg>();
        }
    }

    #endregion Create UI Dialog

    #region Init UI Dialog

    /// <summary>
    /// Binds widgets of each created dialog; every step does nothing when its dialog field is null.
    /// </summary>
    private void _InitUIComponent()
    {
        _InitDlgWaitingRoom();
        _InitDlgStartGame();
        _InitDlgStartChapter();
        _InitDlgStartArena();
        _InitDlgBack();
    }

    /// <summary>
    /// Shows or hides the subchapter info dialog, anchoring it to the HP sprite of the arena start
    /// dialog when RoomState reports the result phase and to that of the chapter start dialog
    /// otherwise.
    /// </summary>
    public void ShowSubchapterBeginCounter(bool show)
    {
        if (show)
        {
            // The same IsResultPhase test picks arena or chapter figures in UpdateUI, so the
            // anchor matches the energy group being filled.
            if (RoomState.GetInstance().IsResultPhase())
            {
                _dlgSubchapterInfo.ShowUp(_dlgStartArena.GetDlgItem("ctrlgroup_HP/Sprite_hp"));
            }
            else
            {
                _dlgSubchapterInfo.ShowUp(_dlgStartChapter.GetDlgItem("ctrlgroup_HP/Sprite_hp"));
            }
        }
        else
        {
            _dlgSubchapterInfo.Show(false);
        }
    }

    /// <summary>
    /// Hides or shows the title dialog and stores the flag, then reruns UpdateState so the host and
    /// guest groups follow it at once.
    /// </summary>
    public void ShowUIAtRightSide(bool show)
    {
        _dlgWaitingRoom.Show(show);
        _showRightUI = show;
        UpdateState();
    }

    /// <summary>
    /// Looks up the title dialog's labels, select buttons and the two switch buttons, whose child
    /// labels are toggled in UpdateState to say where each switch leads.
    /// </summary>
    private void _InitDlgWaitingRoom()
    {
        if (_dlgWaitingRoom != null)
        {
            _labelMusicName = _dlgWaitingRoom.GetDlgItem<UILabel>("Label_songModel");
            _labelGameMode = _dlgWaitingRoom.GetDlgItem<UILabel>("Label_playingModel");
            _labelRoomType = _dlgWaitingRoom.GetDlgItem<UILabel>("Label_roomMode");
            _buttonSelectLevel = _dlgWaitingRoom.GetDlgItem<UIImageButton>("Button_chooseLevel");
            _buttonSelectMusic = _dlgWaitingRoom.GetDlgItem<UIImageButton>("Button_chooseMuisc");
            _buttonSelectArena = _dlgWaitingRoom.GetDlgItem<UIImageButton>("Button_chooseStar");
            _buttonSelectMusicGuest = _dlgWaitingRoom.GetDlgItem<UIImageButton>("Button_chooseMuiscGuest");
            _goBtnSwitchTypeRight = _dlgWaitingRoom.GetDlgItem("Button_switchRight");
            _goBtnSwitchTypeLeft = _dlgWaitingRoom.GetDlgItem("Button_switchLeft");
            // Each switch button carries two labels: the left one holds Label_toLevel and
            // Label_toNormal, the right one Label_toArena and Label_toNormal.
            _goSwitchToCareer = _goBtnSwitchTypeLeft.transform.Find("Label_toLevel").gameObject;
            _goSwitchToArena = _goBtnSwitchTypeRight.transform.Find("Label_toArena").gameObject;
            _goSwitchToLeftNormal = _goBtnSwitchTypeLeft.transform.Find("Label_toNormal").gameObject;
            _goSwitchToRightNormal = _goBtnSwitchTypeRight.transform.Find("Label_toNormal").gameObject;

            // Collects Sprite_roomIDGuest0, 1, 2 and so on until the first missing name, so the
            // digit count follows the prefab; for example three items found give an array of
            // three.
            List<GameObject> gos = new List<GameObject>();
            for (int i = 0; true; ++i)
            {
                GameObject go = _dlgWaitingRoom.GetDlgItem("Sprite_roomIDGuest" + i);
                if (go == null)
                {
                    break;
                }
                gos.Add(go);
            }
            // Reversed so that the highest-numbered sprite comes first in the array passed to
            // UIHelper.SetDigitSpritesPadded.
            gos.Reverse();
            _gosRoomID = gos.ToArray();

            // Loop runs 1 to 6 to match the sprite names Sprite_star1 to Sprite_star6, storing
            // them at indexes 0 to 5.
            for (int i = 1; i <= _spritesDifficulty.Length; i++)
            {
                _spritesDifficulty[i - 1] = _dlgWaitingRoom.GetDlgItem<UISprite>("Sprite_star" + i);
            }
        }
    }

    /// <summary>
    /// Binds the normal-mode start dialog: start, invite, stage, team and spectate buttons come
    /// from the host group, and ready, cancel, team and spectate from the guest group.
    /// </summary>
    private void _InitDlgStartGame()
    {
        if (_dlgStartGame != null)
        {
            _groupStartGuest = _dlgStartGame.GetDlgItem<UICtrlGroup>("ctrlgroup_startGuest");
            _groupStartHost = _dlgStartGame.GetDlgItem<UICtrlGroup>("ctrlgroup_startHost");
            // Buttons are looked up inside their group, so both groups can use the same child name
            // such as Button_spectate.
            _buttonStart = _groupStartHost.Get<UIImageButton>("Button_start");
            _buttonInvite = _groupStartHost.Get<UIImageButton>("Button_invite");
            _buttonSelectScene = _groupStartHost.Get<UIImageButton>("Button_chooseStage");
            _buttonReady = _groupStartGuest.Get<UIImageButton>("Button_ready");
            _buttonCancel = _groupStartGuest.Get<UIImageButton>("Button_cancel");
            _buttonSelectTeamHost = _groupStartHost.Get<UIImageButton>("Button_chooseTeamHost");
            _buttonSelectTeamGuest = _groupStartGuest.Get<UIImageButton>("Button_chooseTeamGuest");
            _buttonSpectateHost = _groupStartHost.Get<UIImageButton>("Button_spectate");
            _buttonSpectateGuest = _groupStartGuest.Get<UIImageButton>("Button_spectate");
            _OfflineUIRefresh();
        }
    }

    /// <summary>
    /// Binds the chapter start dialog by path; host and guest groups each get a ModeToggle over
    /// their spectate button with its spectate and join labels, refreshed from UpdateState.
    /// </summary>
    private void _InitDlgStartChapter()
    {
        if (_dlgStartChapter != null)
        {
            _groupChapterStartGuest = _dlgStartChapter.GetDlgItem<UICtrlGroup>("ctrlgroup_challengeGuest");
            _groupChapterStartHost = _dlgStartChapter.GetDlgItem<UICtrlGroup>("ctrlgroup_challengeHost");
            _buttonChapterStart = _dlgStartChapter.GetDlgItem("ctrlgroup_challengeHost/Button_challenge");
            _buttonChapterInvite = _dlgStartChapter.GetDlgItem("ctrlgroup_challengeHost/Button_invite");
            _buttonChapterReady = _dlgStartChapter.GetDlgItem("ctrlgroup_challengeGuest/Button_ready");
            _buttonChapterCancel = _dlgStartChapter.GetDlgItem("ctrlgroup_challengeGuest/Button_cancel");
            _groupEnergy = _dlgStartChapter.GetDlgItem("ctrlgroup_HP");
            _buttonChapterAddEnergy = _dlgStartChapter.GetDlgItem("ctrlgroup_HP/Button_addHP");
            _labelChapterEnergyMax = _dlgStartChapter.GetDlgItem<UILabel>("ctrlgroup_HP/Label_totalHp");
            _labelChapterEnergy = _dlgStartChapter.GetDlgItem<UILabel>("ctrlgroup_HP/Label");
            // ModeToggle is given the button and both label names; UpdateState only ever calls
            // Refresh on it.
            _spectateSwitchChapterHost = new ModeToggle(_groupChapterStartHost.Get("Button_spectate"), "Label_spectate", "Label_join");
            _spectateSwitchChapterGuest = new ModeToggle(_groupChapterStartGuest.Get("Button_spectate"), "Label_spectate", "Label_join");
            _OfflineUIRefresh();
        }
    }

    /// <summary>
    /// Same binding as the chapter dialog, plus a buff group with its own add button and count
    /// labels.
    /// </summary>
    private void _InitDlgStartArena()
    {
        if (_dlgStartArena != null)
        {
            _groupArenaStartGuest = _dlgStartArena.GetDlgItem<UICtrlGroup>("ctrlgroup_challengeGuest");
            _groupArenaStartHost = _dlgStartArena.GetDlgItem<UICtrlGroup>("ctrlgroup_challengeHost");
            _buttonArenaStart = _dlgStartArena.GetDlgItem("ctrlgroup_challengeHost/Button_challenge");
            _buttonArenaInvite = _dlgStartArena.GetDlgItem("ctrlgroup_challengeHost/Button_invite");
            _buttonArenaReady = _dlgStartArena.GetDlgItem("ctrlgroup_challengeGuest/Button_ready");
            _buttonArenaCancel = _dlgStartArena.GetDlgItem("ctrlgroup_challengeGuest/Button_cancel");
            _groupArenaEnergy = _dlgStartArena.GetDlgItem("ctrlgroup_HP");
            // The buff group exists only in the arena dialog, which is why only
            // UpdateArenaEnergyAndBuff writes buff figures.
            _groupArenaBuff = _dlgStartArena.GetDlgItem("ctrlgroup_buff");
            _buttonArenaAddEnergy = _dlgStartArena.GetDlgItem("ctrlgroup_HP/Button_addHP");
            _buttonArenaAddBuff = _dlgStartArena.GetDlgItem("ctrlgroup_buff/Button_addBUFF");
            _labelArenaEnergyMax = _dlgStartArena.GetDlgItem<UILabel>("ctrlgroup_HP/Label_totalHp");
            _labelArenaEnergy = _dlgStartArena.GetDlgItem<UILabel>("ctrlgroup_HP/Label");
            _labelArenaBuffMax = _dlgStartArena.GetDlgItem<UILabel>("ctrlgroup_buff/Label_totalbuff");
            _labelArenaBuff = _dlgStartArena.GetDlgItem<UILabel>("ctrlgroup_buff/Label");
            _spectateSwitchArenaHost = new ModeToggle(_groupArenaStartHost.Get("Button_spectate"), "Label_spectate", "Label_join");
            _spectateSwitchArenaGuest = new ModeToggle(_groupArenaStartGuest.Get("Button_spectate"), "Label_spectate", "Label_join");
            _OfflineUIRefresh();
        }
    }

    private void _InitDlgBack()
    {
    }

    #endregion Init UI Dialog

    /// <summary>
    /// Attaches click handlers; each button is null-checked because a missing dialog leaves its
    /// widgets unbound, while _dlgStartGame itself is used without a check.
    /// </summary>
    private void _RegisterEvent()
    {
        // Whenever the normal start dialog is shown, UpdateState runs again so its host and guest
        // groups match the current role.
        _dlgStartGame.EventDialogShow += (MBDlgBase dlg) => UpdateState();

        if (_buttonStart != null)
        {
            UIEventListener.Get(_buttonStart.gameObject).onClick += OnClickStart;
        }
        if (_buttonChapterStart != null)
        {
            UIEventListener.Get(_buttonChapterStart.gameObject).onClick += OnClickStart;
        }
        // The invite buttons of all three start dialogs call the same controller method.
        if (_buttonChapterInvite != null)
        {
            UIEventListener.Get(_buttonChapterInvite.gameObject).onClick += (GameObject go) => _controller.ConfigureRoomHandlers();
        }
        if (_buttonChapterCancel != null)
        {
            UIEventListener.Get(_buttonChapterCancel.gameObject).onClick += OnClickCancel;
        }
        if (_buttonChapterReady != null)
        {
            UIEventListener.Get(_buttonChapterReady.gameObject).onClick += OnClickReady;
        }
        if (_buttonChapterAddEnergy != null)
        {
            // Both add-energy buttons call RefreshControllers; their visibility is set from
            // HasMoreChapters in the energy update methods.
            UIEventListener.Get(_buttonChapterAddEnergy).onClick += (GameObject go) => _controller.RefreshControllers();
        }
        if (_buttonArenaStart != null)
        {
            UIEventListener.Get(_buttonArenaStart.gameObject).onClick += OnClickStart;
        }
        if (_buttonArenaInvite != null)
        {
            UIEventListener.Get(_buttonArenaInvite.gameObject).onClick += (GameObject go) => _controller.ConfigureRoomHandlers();
        }
        if (_buttonArenaCancel != null)
        {
            UIEventListener.Get(_buttonArenaCancel.gameObject).onClick += OnClickCancel;
        }
        if (_buttonArenaReady != null)
        {
            UIEventListener.Get(_buttonArenaReady.gameObject).onClick += OnClickReady;
        }
        if (_buttonArenaAddEnergy != null)
        {
            UIEventListener.Get(_buttonArenaAddEnergy).onClick += (GameObject go) => _controller.RefreshControllers();
        }
        if (_buttonArenaAddBuff != null)
        {
            // The arena add-buff button calls RefreshArenaController; UpdateArenaEnergyAndBuff
            // shows it only while HasMoreStarLevels is true.
            UIEventListener.Get(_buttonArenaAddBuff).onClick += (GameObject go) => _controller.RefreshArenaController();
        }
        if (_buttonReady != null)
        {
            UIEventListener.Get(_buttonReady.gameObject).onClick += OnClickReady;
        }
        if (_buttonCancel != null)
        {
            UIEventListener.Get(_buttonCancel.gameObject).onClick += OnClickCancel;
        }
        if (_buttonSelectMusic != null)
        {
            UIEventListener.Get(_buttonSelectMusic.gameObject).onClick += OnClickSelectMusic;
        }
        // The host and guest music buttons share one handler; UpdateState shows at most one of
        // them at a time.
        if (_buttonSelectMusicGuest != null)
        {
            UIEventListener.Get(_buttonSelectMusicGuest.gameObject).onClick += OnClickSelectMusic;
        }
        if (_buttonSelectScene != null)
        {
            UIEventListener.Get(_buttonSelectScene.gameObject).onClick += OnClickSelectScene;
        }
        if (_buttonSelectTeamHost != null)
        {
            UIEventListener.Get(_buttonSelectTeamHost.gameObject).onClick += OnClickSelectTeam;
        }
        if (_buttonSelectTeamGuest != null)
        {
            UIEventListener.Get(_buttonSelectTeamGuest.gameObject).onClick += OnClickSelectTeam;
        }
        if (_buttonInvite != null)
        {
            UIEventListener.Get(_buttonInvite.gameObject).onClick += (GameObject go) => _controller.ConfigureRoomHandlers();
        }
        if (_buttonSelectLevel != null)
        {
            UIEventListener.Get(_buttonSelectLevel.gameObject).onClick += OnClickSelectLevel;
        }
        if (_buttonSelectArena != null)
        {
            UIEventListener.Get(_buttonSelectArena.gameObject).onClick += OnClickSelectArena;
        }
        if (_goBtnSwitchTypeRight != null)
        {
            UIEventListener.Get(_goBtnSwitchTypeRight.gameObject).onClick += OnClickSwitchTypeRight;
        }
        if (_goBtnSwitchTypeLeft != null)
        {
            UIEventListener.Get(_goBtnSwitchTypeLeft.gameObject).onClick += OnClickSwitchTypeLeft;
        }
        if (_buttonSpectateHost != null)
        {
            UIEventListener.Get(_buttonSpectateHost.gameObject).onClick += OnClickSpectate;
        }
        if (_buttonSpectateGuest != null)
        {
            UIEventListener.Get(_buttonSpectateGuest.gameObject).onClick += OnClickSpectate;
        }
    }

    /// <summary>
    /// Toggles the local role: Looker becomes Dancer and any other role becomes Looker, and the
    /// controller is told of the new role.
    /// </summary>
    private void OnClickSpectate(GameObject go)
    {
        _controller.OnRoomModeChanged(RoomState.GetInstance().GetRoomKind() == PlayerRole.Looker ? PlayerRole.Dancer : PlayerRole.Looker);
    }

    private void OnClickSwitchTypeLeft(GameObject go)
    {
        _controller.StartChapterMode();
    }

    private void OnClickSwitchTypeRight(GameObject go)
    {
        _controller.StartArenaMode();
    }

    private void OnClickSelectLevel(GameObject go)
    {
        _controller.EnterChapter();
    }

    private void OnClickSelectArena(GameObject go)
    {
        _controller.EnterStarArena();
    }

    /// <summary>
    /// Shared by the start buttons of all three start dialogs and by the auto-start coroutine,
    /// which passes null for the object.
    /// </summary>
    private void OnClickStart(GameObject go)
    {
        _controller.OnBlessingClicked(go);
    }

    private void OnClickReady(GameObject go)
    {
        _controller.OnProposalClicked(go);
    }

    private void OnClickCancel(GameObject go)
    {
        _controller.OnCancelClicked(go);
    }

    /// <summary>
    /// Forwards to OnAutoStartToggled on the controller, passing the clicked object.
    /// </summary>
    private void OnClickSelectMusic(GameObject go)
    {
        _controller.OnAutoStartToggled(go);
    }

    private void OnClickSelectScene(GameObject go)
    {
        _controller.OnReadyToggled(go);
    }

    private void OnClickSelectTeam(GameObject go)
    {
        _controller.OnSelectTeamClicked(go);
    }

    private void OnClickBack(GameObject go)
    {
        _controller.OnLeaveClicked(go);
    }

    #endregion Private methods

    #region Public methods

    /// <summary>
    /// Full redraw from controller data: room id, title, mode and type labels, difficulty stars,
    /// team buttons and panel state, then the energy figures for whichever start dialog applies.
    /// </summary>
    public void UpdateUI()
    {
        SetRoomID(_controller.GetRoomLogicId());
        SetMusicName(_controller.GetRoomTitle());
        SetGameMode(_controller.GetCurrentModeName());
        SetRoomType(_controller.GetRoomTypeString());
        SetMusicDifficulty(_controller.GetMusicGenre());
        UpdateTeamUI();
        UpdateState();

        // Result phase fills the arena energy and buff labels, any other phase the chapter energy
        // labels.
        if (RoomState.GetInstance().IsResultPhase())
        {
            UpdateArenaEnergyAndBuff();
        }
        else
        {
            UpdateChapterEnergy();
        }

        // When MBConsole.whetherAutoStart is set, a start click is simulated after a delay; every
        // UpdateUI call while the flag is set schedules another one.
        if (MBConsole.whetherAutoStart)
        {
            Game.StartCoroutine(_Co_EnterPlayRoom());
        }
    }

    /// <summary>
    /// Waits two seconds, then presses start through OnClickStart with a null object; the coroutine
    /// runs on Game rather than on this component.
    /// </summary>
    System.Collections.IEnumerator _Co_EnterPlayRoom()
    {
        yield return new WaitForSeconds(2);
        if (_controller != null)
        {
            OnClickStart(null);
        }
    }

    /// <summary>
    /// Draws the id into the room-id digit sprites, left-aligned and padded by
    /// UIHelper.SetDigitSpritesPadded.
    /// </summary>
    public void SetRoomID(int ID)
    {
        if (_gosRoomID[0] != null)
        {
            UIHelper.SetDigitSpritesPadded(ID, _gosRoomID, "common_sprite_numA", UIHelper.AlignMode.AlignLeft, true);
        }
    }

    public void SetRoomName(string name)
    {
    }

    /// <summary>
    /// Stores the name behind ten spaces and restarts the marquee; the label text itself changes on
    /// the next _UpdateMusicNameLabel.
    /// </summary>
    public void SetMusicName(string name)
    {
        if (_labelMusicName != null)
        {
            // The padding makes the name scroll in from the right, for example "Song" becomes a
            // 14-character string whose first window is all spaces.
            _musicName = "          " + name;
            _musicNameAnimationCounter = 0;
            // An index of -1 can never equal a floored counter of 0 or more, forcing the label to
            // be rewritten on the next frame.
            _musicNameAnimationIndex = -1;
        }
    }

    /// <summary>
    /// Per-frame work: tick WaitRoomWorld when it exists, advance the music-name marquee and
    /// reapply offline hiding, which keeps the switch buttons hidden even after UpdateState shows
    /// them.
    /// </summary>
    private void Update()
    {
        if (WaitRoomWorld.Instance() != null)
        {
            WaitRoomWorld.Instance().Tick();
        }
        _UpdateMusicNameLabel();
        _OfflineUIRefresh();
    }

    public void SetGameMode(string mode)
    {
        if (_labelGameMode != null)
        {
            _labelGameMode.text = mode;
        }
    }

    public void SetRoomType(string type)
    {
        if (_labelRoomType != null)
        {
            _labelRoomType.text = type;
        }
    }

    /// <summary>
    /// Lights the first N star sprites with one sprite name and the rest with another, where N is
    /// the parsed difficulty; with "4" stars 1 to 4 get common_sprite_a100 and 5 and 6 get
    /// common_sprite_a99.
    /// </summary>
    public void SetMusicDifficulty(string difficulty)
    {
        // Parsed before any check, so non-numeric text makes int.Parse throw; values of 0 or less
        // light no star and values of 6 or more light all six.
        int difficultyNumber = int.Parse(difficulty);
        if (_spritesDifficulty[0] != null)
        {
            for (var i = 0; i < _spritesDifficulty.Length; i++)
            {
                if (i < difficultyNumber)
                {
                    _spritesDifficulty[i].spriteName = "common_sprite_a100";
                }
                else
                {
                    _spritesDifficulty[i].spriteName = "common_sprite_a99";
                }
            }
        }
    }

    /// <summary>
    /// Opens the team chooser with RequestSender.SendSetTeam as the callback for the chosen team,
    /// then redraws the panel state.
    /// </summary>
    public void OnSelectTeam()
    {
        _dlgChooseTeam.ShowDialog(RequestSender.SendSetTeam);
        UpdateState();
    }

    /// <summary>
    /// Writes the chapter max and progress values into the HP labels and shows the add-energy
    /// button only while the controller reports more chapters.
    /// </summary>
    public void UpdateChapterEnergy()
    {
        if (_dlgStartChapter != null)
        {
            _labelChapterEnergyMax.text = _controller.GetChapterMax().ToString();
            _labelChapterEnergy.text = _controller.GetChapterProgress().ToString();
            NGUITools.SetActive(_buttonChapterAddEnergy, _controller.HasMoreChapters());
        }
    }

    /// <summary>
    /// Same as the chapter version for the arena dialog, plus the star max and progress in the buff
    /// labels and the add-buff button shown while more star levels exist.
    /// </summary>
    public void UpdateArenaEnergyAndBuff()
    {
        if (_dlgStartArena != null)
        {
            _labelArenaEnergyMax.text = _controller.GetChapterMax().ToString();
            _labelArenaEnergy.text = _controller.GetChapterProgress().ToString();
            _labelArenaBuffMax.text = _controller.GetStarMax().ToString();
            _labelArenaBuff.text = _controller.GetStarProgress().ToString();
            NGUITools.SetActive(_buttonArenaAddEnergy, _controller.HasMoreChapters());
            NGUITools.SetActive(_buttonArenaAddBuff, _controller.HasMoreStarLevels());
        }
    }

    /// <summary>
    /// Team selection widgets on both host and guest buttons are enabled only in team or lovers
    /// rules and disabled otherwise.
    /// </summary>
    public void UpdateTeamUI()
    {
        if (GameModeRules.GetInstance().IsTeam() || GameModeRules.GetInstance().IsLovers())
        {
            UIHelper.SetChildWidgetsEnabled(_buttonSelectTeamGuest.gameObject, true, new string[] { "SlicedSprite (common_button_a02_normal)", "Label_chooseTeam" });
            UIHelper.SetChildWidgetsEnabled(_buttonSelectTeamHost.gameObject, true, new string[] { "SlicedSprite (common_button_a02_normal)", "Label_chooseTeam" });
        }
        else
        {
            UIHelper.SetChildWidgetsEnabled(_buttonSelectTeamGuest.gameObject, false, new string[] { "SlicedSprite (common_button_a02_normal)", "Label_chooseTeam" });
            UIHelper.SetChildWidgetsEnabled(_buttonSelectTeamHost.gameObject, false, new string[] { "SlicedSprite (common_button_a02_normal)", "Label_chooseTeam" });
        }
    }

    /// <summary>
    /// Shows or hides both mode switch buttons; Update's offline refresh and UpdateState may change
    /// them again afterwards.
    /// </summary>
    public void ButtonSwitchShow(bool show)
    {
        if (null != _goBtnSwitchTypeLeft)
        {
            NGUITools.SetActive(_goBtnSwitchTypeLeft, show);
        }
        if (null != _goBtnSwitchTypeRight)
        {
            NGUITools.SetActive(_goBtnSwitchTypeRight, show);
        }
    }

    /// <summary>
    /// Redraws everything that depends on mode and role: first which start dialog is visible, then,
    /// split by whether the local player is the proposer, which select buttons, switch labels,
    /// groups and ready or cancel buttons show.
    /// </summary>
    public void UpdateState()
    {
        // Neither chapter nor star mode means normal play, which uses the plain start dialog; star
        // mode uses the arena dialog and chapter mode the chapter dialog.
        if (!_controller.IsChapterMode() && !_controller.IsStarMode())
        {
            _dlgStartChapter.Show(false);
            _dlgStartArena.Show(false);
            // Show(true) is only called on a hidden dialog; the start dialog's show event calls
            // UpdateState, so a nested call finds it shown and does not show it again.
            if (!_dlgStartGame.IsShow())
            {
                _dlgStartGame.Show(true);
            }
        }
        else if (_controller.IsStarMode())
        {
            _dlgStartGame.Show(false);
            _dlgStartChapter.Show(false);
            if (!_dlgStartArena.IsShow())
            {
                _dlgStartArena.Show(true);
            }
        }
        else
        {
            _dlgStartGame.Show(false);
            _dlgStartArena.Show(false);
            if (!_dlgStartChapter.IsShow())
            {
                _dlgStartChapter.Show(true);
            }
        }

        // Proposer side: the host gets exactly one select button for the mode, the switch buttons,
        // and the host group of the active start dialog.
        if (_controller.IsSelfProposer())
        {
            if (_controller.IsChapterMode() && _buttonSelectLevel != null)
            {
                NGUITools.SetActive(_buttonSelectMusic.gameObject, false);
                NGUITools.SetActive(_buttonSelectMusicGuest.gameObject, false);
                NGUITools.SetActive(_buttonSelectLevel.gameObject, true);
                NGUITools.SetActive(_buttonSelectArena.gameObject, false);
            }
            else if (_controller.IsStarMode() && _buttonSelectArena != null)
            {
                NGUITools.SetActive(_buttonSelectMusic.gameObject, false);
                NGUITools.SetActive(_buttonSelectMusicGuest.gameObject, false);
                NGUITools.SetActive(_buttonSelectLevel.gameObject, false);
                NGUITools.SetActive(_buttonSelectArena.gameObject, true);
            }
            else
            {
                NGUITools.SetActive(_buttonSelectMusic.gameObject, true);
                NGUITools.SetActive(_buttonSelectMusicGuest.gameObject, false);
                NGUITools.SetActive(_buttonSelectLevel.gameObject, false);
                NGUITools.SetActive(_buttonSelectArena.gameObject, false);
            }

            // In the Matched and Solo phases the switch buttons are not turned on here and keep
            // whatever state they had.
            if (RoomState.GetInstance().GetPlayPhase() != RoomMode.Matched && RoomState.GetInstance().GetPlayPhase() != RoomMode.Solo)
            {
                NGUITools.SetActive(_goBtnSwitchTypeLeft, true);
                NGUITools.SetActive(_goBtnSwitchTypeRight, true);
            }

            // Switch labels name the other two modes: in chapter mode left reads normal and right
            // arena, in star mode left reads career and right normal, and in normal mode left
            // reads career and right arena.
            if (_controller.IsChapterMode())
            {
                NGUITools.SetActive(_goSwitchToLeftNormal, true);
                NGUITools.SetActive(_goSwitchToRightNormal, false);
                NGUITools.SetActive(_goSwitchToCareer, false);
                NGUITools.SetActive(_goSwitchToArena, true);
            }
            else if (_controller.IsStarMode())
            {
                NGUITools.SetActive(_goSwitchToLeftNormal, false);
                NGUITools.SetActive(_goSwitchToRightNormal, true);
                NGUITools.SetActive(_goSwitchToCareer, true);
                NGUITools.SetActive(_goSwitchToArena, false);
            }
            else
            {
                NGUITools.SetActive(_goSwitchToLeftNormal, false);
                NGUITools.SetActive(_goSwitchToRightNormal, false);
                NGUITools.SetActive(_goSwitchToCareer, true);
                NGUITools.SetActive(_goSwitchToArena, true);
            }

            // Host and energy groups follow _showRightUI, the guest group is hidden, and the
            // host's invite and start buttons are forced on.
            if (_controller.IsChapterMode())
            {
                NGUITools.SetActive(_groupChapterStartHost.gameObject, _showRightUI);
                NGUITools.SetActive(_groupEnergy.gameObject, _showRightUI);
                NGUITools.SetActive(_groupChapterStartGuest.gameObject, false);
                NGUITools.SetActive(_buttonChapterInvite, true);
                NGUITools.SetActive(_buttonChapterStart, true);
                _spectateSwitchChapterHost.Refresh();
            }
            else if (_controller.IsStarMode())
            {
                NGUITools.SetActive(_groupArenaStartHost.gameObject, _showRightUI);
                NGUITools.SetActive(_groupArenaEnergy.gameObject, _showRightUI);
                NGUITools.SetActive(_groupArenaBuff.gameObject, _showRightUI);
                NGUITools.SetActive(_groupArenaStartGuest.gameObject, false);
                NGUITools.SetActive(_buttonArenaInvite, true);
                NGUITools.SetActive(_buttonArenaStart, true);
                _spectateSwitchArenaHost.Refresh();
            }
            else
            {
                // Inside this normal-mode branch the condition is always true, so the stage
                // button's sprite and label are enabled.
                UIHelper.SetChildWidgetsEnabled(_buttonSelectScene.gameObject, !_controller.IsChapterMode() && !_controller.IsStarMode(), new string[] { "SlicedSprite (common_button_a02_normal)", "Label_chooseStage" });

                _groupStartGuest.Show(false);
                _groupStartHost.Show(_showRightUI);
                NGUITools.SetActive(_buttonSpectateHost.transform.Find("Label_join").gameObject, false);
                NGUITools.SetActive(_buttonSpectateHost.transform.Find("Label_spectate").gameObject, true);
                // In the Solo phase the spectate and invite widgets of the host are disabled.
                if (RoomState.GetInstance().GetPlayPhase() == RoomMode.Solo)
                {
                    UIHelper.SetChildWidgetsEnabled(_buttonSpectateHost.gameObject, false, new string[] { "SlicedSprite (common_button_a02_normal)", "Label_join", "Label_spectate" });
                    UIHelper.SetChildWidgetsEnabled(_buttonInvite.gameObject, false, new string[] { "SlicedSprite (common_button_a02_normal)", "Label_invite" });
                }
            }
        }
        else
        {
            // Guest side: music selection shows only the guest button, except in star mode where
            // the arena button shows, and both switch buttons are hidden.
            if (_controller.IsStarMode())
            {
                NGUITools.SetActive(_buttonSelectMusic.gameObject, false);
                NGUITools.SetActive(_buttonSelectMusicGuest.gameObject, false);
                NGUITools.SetActive(_buttonSelectLevel.gameObject, false);
                NGUITools.SetActive(_buttonSelectArena.gameObject, true);
            }
            else
            {
                NGUITools.SetActive(_buttonSelectLevel.gameObject, false);
                NGUITools.SetActive(_buttonSelectArena.gameObject, false);
                NGUITools.SetActive(_buttonSelectMusic.gameObject, false);
                NGUITools.SetActive(_buttonSelectMusicGuest.gameObject, true);
            }

            // Guests never see the mode switch buttons.
            NGUITools.SetActive(_goBtnSwitchTypeLeft, false);
            NGUITools.SetActive(_goBtnSwitchTypeRight, false);

            if (_controller.IsChapterMode())
            {
                NGUITools.SetActive(_groupChapterStartHost.gameObject, false);
                NGUITools.SetActive(_groupEnergy.gameObject, _showRightUI);
                NGUITools.SetActive(_groupChapterStartGuest.gameObject, _showRightUI);
                // Cancel shows while the room is prepared and ready while it is not, so exactly
                // one of the two is active.
                NGUITools.SetActive(_buttonChapterCancel, _controller.IsRoomPrepared());
                NGUITools.SetActive(_buttonChapterReady, !_controller.IsRoomPrepared());
                _spectateSwitchChapterGuest.Refresh();
            }
            else if (_controller.IsStarMode())
            {
                NGUITools.SetActive(_groupArenaStartHost.gameObject, false);
                NGUITools.SetActive(_groupArenaEnergy.gameObject, _showRightUI);
                NGUITools.SetActive(_groupArenaBuff.gameObject, _showRightUI);
                NGUITools.SetActive(_groupArenaStartGuest.gameObject, _showRightUI);
                NGUITools.SetActive(_buttonArenaCancel, _controller.IsRoomPrepared());
                NGUITools.SetActive(_buttonArenaReady, !_controller.IsRoomPrepared());
                _spectateSwitchArenaGuest.Refresh();
            }
            else
            {
                _groupStartGuest.Show(_showRightUI);
                _groupStartHost.Show(false);
                // The guest spectate button shows its join label while the local role is Looker
                // and its spectate label otherwise.
                NGUITools.SetActive(_buttonSpectateGuest.transform.Find("Label_join").gameObject, RoomState.GetInstance().GetRoomKind() == PlayerRole.Looker);
                NGUITools.SetActive(_buttonSpectateGuest.transform.Find("Label_spectate").gameObject, !(RoomState.GetInstance().GetRoomKind() == PlayerRole.Looker));
                if (_buttonReady != null && _buttonCancel != null)
                {
                    var amIReady = _controller.IsRoomPrepared();
                    NGUITools.SetActive(_buttonReady.gameObject, !amIReady);
                    NGUITools.SetActive(_buttonCancel.gameObject, amIReady);
                }
            }
        }
    }

    /// <summary>
    /// Scrolls the padded name through a ten-character window at four characters per second and
    /// writes the label only when the whole-number index changes.
    /// </summary>
    private void _UpdateMusicNameLabel()
    {
        if (_labelMusicName != null)
        {
            // Speed is four characters per second, so a padded name of 14 characters loops every
            // 3.5 seconds.
            _musicNameAnimationCounter += 4.0f * Time.deltaTime;
            // Wraps by one full length so the position stays within the string, for example 14.2
            // on a 14-character string becomes 0.2.
            if (_musicNameAnimationCounter >= _musicName.Length)
            {
                _musicNameAnimationCounter -= _musicName.Length;
            }

            // The floored counter is the first character of the window shown this frame.
            var musicNanmeAnimationIndex = (int)Mathf.Floor(_musicNameAnimationCounter);
            // Skipping unchanged indexes avoids assigning the same text every frame.
            if (_musicNameAnimationIndex != musicNanmeAnimationIndex)
            {
                _musicNameAnimationIndex = musicNanmeAnimationIndex;
                // Near the end the window shrinks to what is left, for example index 6 of a
                // 14-character string gives a length of 8 rather than 10.
                var length = Mathf.Min(_musicName.Length - musicNanmeAnimationIndex, MUSIC_NAME_MAX_LENGTH);
                _labelMusicName.text = _musicName.Substring(musicNanmeAnimationIndex, length);
            }
        }
    }

    /// <summary>
    /// Only in offline client mode: hides the right switch button always and the left one once the
    /// title dialog reports ready; any other mode returns without change.
    /// </summary>
    private void _OfflineUIRefresh()
    {
        if (Game.Instance.ClientMode != ClientMode2.Offline)
            return;
        // The left button is hidden only after the title dialog reports IsReady, while the right
        // button is hidden on every call.
        if (_dlgWaitingRoom.IsReady)
        {
            NGUITools.SetActive(_goBtnSwitchTypeLeft, false);
        }
        NGUITools.SetActive(_goBtnSwitchTypeRight, false);
    }

    #endregion Public methods
}
