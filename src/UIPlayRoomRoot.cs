/*
 * Builds the play-room heads-up display and gives a PlayRoomController one object to show, hide
 * and refresh its parts through. OnPreInit looks up the controller by name and creates every
 * dialog from its prefab name, keeping the MBDlgBase or subclass component in a field.
 * OnDialogCreated then attaches behaviour components to some of those dialogs. OnPostInit hands
 * this view to the controller, and OnDestroy takes it back. Most Show methods do nothing while the
 * room kind is PLAYROOM_INVALID_TYPE, and a few dialogs are hidden again by a timed coroutine;
 * score, round and combo refreshes reach the attached components through their static Instance
 * rather than through the fields.
 */
using UnityEngine;
using System.Collections;
using Metadata;
using System.Collections.Generic;
using ActivityControllers;
using DanceGame;
using Gameplay;

public class UIPlayRoomRoot : MBRootBase
{
    /// <summary>
    /// Found by name in OnPreInit; OnPostInit and OnDestroy both dereference it, so the lookup has
    /// to succeed before either runs.
    /// </summary>
    private ListItems.PlayRoomController _controller;

    /// <summary>
    /// Dialogs driven only through the base Show/IsShow calls; a field stays null when CreateDialog
    /// returned null, and the Show methods test the field before touching it.
    /// </summary>
    private MBDlgBase _dlgCombo;
    private MBDlgBase _dlgLogo;
    private MBDlgBase _dlgSongInfo;
    private MBDlgBase _dlgChapterInfo;
    private MBDlgBase _dlgLeft;
    private MBDlgBase _dlgRight;
    private MBDlgBase _dlgNote;
    private MBDlgBase _dlgCountDown;
    private MBDlgBase _dlgVoteWinner;
    private MBDlgBase _dlgScoreWinner;
    private MBDlgBase _dlgVoteCountDown;
    /// <summary>
    /// Two separate prefabs that ShowLowHp always switches together.
    /// </summary>
    private MBDlgBase _dlgLowHpL;
    private MBDlgBase _dlgLowHpR;
    private MBDlgBase _dlgFourPiecesModeNote;
    private MBDlgBase _dlgDismiss;

    /// <summary>
    /// Kept as their concrete types because subclass calls such as UpdateRankList,
    /// UpdatePlayRoomExplosion and ShowJudgeResult are made on them.
    /// </summary>
    private UIPlayRoomRank _dlgPlayRoomRank;
    private UIPlayRoomExplosion _dlgExplosion;
    private UIPlayRoomLoverExplosion _dlgLoverExplosion;
    private UIPlayRoomJudge _dlgJudge;

    private UIPlayRoomAnswer _dlgAnswer;
    private UIPlayRoomBonus _dlgBonus;
    private UIPlayRoomTestResults _dlgTestResults;

    /// <summary>
    /// Wired in _CreateDlgChat to its emoticon, quick-input, voice and content-only sub-dialogs.
    /// </summary>
    private UIDanceChat _dlgChat;

    void OnDestroy()
    {
        // Clears the controller's reference so later controller calls do not reach this destroyed
        // view.
        _controller.SetPlayRoomView(null);
    }

    protected override void OnPreInit()
    {
        // The controller must be fetched before dialog creation so that OnPostInit and OnDestroy
        // have it to call.
        _controller = UIControllerManager.GetUIController<ListItems.PlayRoomController>("UIPlayRoomController");
        _CreateUIDialog();
    }

    protected override void OnPostInit()
    {
        // Registered only after creation, so a controller call arriving from now on finds the
        // dialog fields already set.
        _controller.SetPlayRoomView(this);
    }

    protected override void OnDialogCreated()
    {
        // Components are attached here rather than at creation; _InitUIComponent only reads the
        // fields that _CreateUIDialog filled.
        _InitUIComponent();
    }

    /// <summary>
    /// Creates each HUD dialog in this order; the low-HP helper creates two dialogs and the chat
    /// helper creates the chat dialog plus four sub-dialogs.
    /// </summary>
    void _CreateUIDialog()
    {
        _CreateDlgCombo();
        _CreateDlgLogo();
        _CreateDlgSongInfo();
        _CreateDlgChapterInfo();
        _CreateDlgLeft();
        _CreateDlgRight();
        _CreateDlgNote();
        _CreateDlgFourPiecesModeNote();
        _CreateDlgCountDown();
        _CreateDlgVoteWinner();
        _CreateDlgScoreWinner();
        _CreateDlgVoteCountDown();
        _CreateDlgExplosion();
        _CreateDlgLoverExplosion();
        _CreateDlgLowHp();
        _CreateDlgJudge();
        _CreateDlgPlayRoomRank();
        _CreateDlgChat();
        _CreateDlgAnswer();
        _CreateDlgBonus();
        _CreateDlgTestResults();
        _CreateDlgDissToCool();
    }

    void _CreateDlgCombo()
    {
        GameObject objCombo = CreateDialog<MBDlgBase>("dialog_combo");
        // WillActivePlayerGuide is cleared on each HUD dialog; the chat dialog and its sub-dialogs
        // are created without touching it.
        objCombo.GetComponent<MBDlgBase>().WillActivePlayerGuide = false;
        if (objCombo != null)
        {
            _dlgCombo = objCombo.GetComponent<MBDlgBase>();
        }
    }

    void _CreateDlgLogo()
    {
        GameObject objLogo = CreateDialog<MBDlgBase>("dialog_touch");
        objLogo.GetComponent<MBDlgBase>().WillActivePlayerGuide = false;
        if (objLogo != null)
        {
            _dlgLogo = objLogo.GetComponent<MBDlgBase>();
        }
    }

    void _CreateDlgSongInfo()
    {
        GameObject objSongInfo = CreateDialog<MBDlgBase>("dialog_songlist_new");
        objSongInfo.GetComponent<MBDlgBase>().WillActivePlayerGuide = false;
        if (objSongInfo != null)
        {
            _dlgSongInfo = objSongInfo.GetComponent<MBDlgBase>();
        }
    }

    void _CreateDlgChapterInfo()
    {
        // Created as UIPlayRoomStageInfo, which fills its own labels when shown, but stored as
        // MBDlgBase because this root only calls Show on it.
        GameObject objChapterInfo = CreateDialog<UIPlayRoomStageInfo>("dialog_levelRequirement");
        objChapterInfo.GetComponent<MBDlgBase>().WillActivePlayerGuide = false;
        if (objChapterInfo != null)
        {
            _dlgChapterInfo = objChapterInfo.GetComponent<MBDlgBase>();
        }
    }

    void _CreateDlgPlayRoomRank()
    {
        // The rank dialog comes from the "dialog_showpart" prefab and is kept as UIPlayRoomRank
        // for UpdateRankList.
        GameObject objRank = CreateDialog<UIPlayRoomRank>("dialog_showpart");
        objRank.GetComponent<MBDlgBase>().WillActivePlayerGuide = false;
        if (objRank != null)
        {
            _dlgPlayRoomRank = objRank.GetComponent<UIPlayRoomRank>();
        }
    }

    void _CreateDlgLeft()
    {
        GameObject objLeft = CreateDialog<MBDlgBase>("dialog_left");
        objLeft.GetComponent<MBDlgBase>().WillActivePlayerGuide = false;
        if (objLeft != null)
        {
            _dlgLeft = objLeft.GetComponent<MBDlgBase>();
        }
    }

    void _CreateDlgRight()
    {
        GameObject objRight = CreateDialog<MBDlgBase>("dialog_right");
        objRight.GetComponent<MBDlgBase>().WillActivePlayerGuide = false;
        if (objRight != null)
        {
            _dlgRight = objRight.GetComponent<MBDlgBase>();
        }
    }

    void _CreateDlgNote()
    {
        GameObject objNote = CreateDialog<MBDlgBase>("dialog_notePart");
        objNote.GetComponent<MBDlgBase>().WillActivePlayerGuide = false;
        if (objNote != null)
        {
            _dlgNote = objNote.GetComponent<MBDlgBase>();
        }
    }

    void _CreateDlgFourPiecesModeNote()
    {
        GameObject objFourPiecesModeNote = CreateDialog<MBDlgBase>("dialog_fourPiecesMode");
        objFourPiecesModeNote.GetComponent<MBDlgBase>().WillActivePlayerGuide = false;
        if (objFourPiecesModeNote != null)
        {
            _dlgFourPiecesModeNote = objFourPiecesModeNote.GetComponent<MBDlgBase>();
        }
    }

    void _CreateDlgPrg()
    {
        GameObject objPrg = CreateDialog<MBDlgBase>("dialog_progressbar");
        objPrg.GetComponent<MBDlgBase>().WillActivePlayerGuide = false;
    }

    void _CreateDlgCountDown()
    {
        GameObject objCountDown = CreateDialog<MBDlgBase>("dialog_countdownnote");
        objCountDown.GetComponent<MBDlgBase>().WillActivePlayerGuide = false;
        if (objCountDown != null)
        {
            _dlgCountDown = objCountDown.GetComponent<MBDlgBase>();
        }
    }

    void _CreateDlgVoteWinner()
    {
        GameObject objVoteWinner = CreateDialog<MBDlgBase>("dialog_bestdress");
        objVoteWinner.GetComponent<MBDlgBase>().WillActivePlayerGuide = false;
        if (objVoteWinner != null)
        {
            _dlgVoteWinner = objVoteWinner.GetComponent<MBDlgBase>();
        }
    }

    void _CreateDlgScoreWinner()
    {
        GameObject objScoreWinner = CreateDialog<MBDlgBase>("dialog_bestdancer");
        objScoreWinner.GetComponent<MBDlgBase>().WillActivePlayerGuide = false;
        if (objScoreWinner != null)
        {
            _dlgScoreWinner = objScoreWinner.GetComponent<MBDlgBase>();
        }
    }

    void _CreateDlgVoteCountDown()
    {
        GameObject objVoteCountDown = CreateDialog<MBDlgBase>("dialog_countdownbeautycontest");
        objVoteCountDown.GetComponent<MBDlgBase>().WillActivePlayerGuide = false;
        if (objVoteCountDown != null)
        {
            _dlgVoteCountDown = objVoteCountDown.GetComponent<MBDlgBase>();
        }
    }

    void _CreateDlgExplosion()
    {
        // Crazy-time prefab kept as UIPlayRoomExplosion; ShowExplosion, ShowExplosionResult and
        // UpdateExplosion all go through this field.
        GameObject objExplosion = CreateDialog<UIPlayRoomExplosion>("dialog_crazyTime");
        objExplosion.GetComponent<MBDlgBase>().WillActivePlayerGuide = false;
        if (objExplosion != null)
        {
            _dlgExplosion = objExplosion.GetComponent<UIPlayRoomExplosion>();
        }
    }

    void _CreateDlgLoverExplosion()
    {
        GameObject objLoverExplosion = CreateDialog<UIPlayRoomLoverExplosion>("dialog_loverCrazyTime");
        objLoverExplosion.GetComponent<MBDlgBase>().WillActivePlayerGuide = false;
        if (objLoverExplosion != null)
        {
            _dlgLoverExplosion = objLoverExplosion.GetComponent<UIPlayRoomLoverExplosion>();
        }
    }

    void _CreateDlgLowHp()
    {
        // The "01" prefab fills _dlgLowHpL and the "02" prefab fills _dlgLowHpR.
        GameObject objLowHp = CreateDialog<MBDlgBase>("dialog_hongkuang01");
        objLowHp.GetComponent<MBDlgBase>().WillActivePlayerGuide = false;
        if (objLowHp != null)
        {
            _dlgLowHpL = objLowHp.GetComponent<MBDlgBase>();
        }

        GameObject objLowHp2 = CreateDialog<MBDlgBase>("dialog_hongkuang02");
        objLowHp2.GetComponent<MBDlgBase>().WillActivePlayerGuide = false;
        if (objLowHp2 != null)
        {
            _dlgLowHpR = objLowHp2.GetComponent<MBDlgBase>();
        }
    }

    void _CreateDlgJudge()
    {
        GameObject objJudge = CreateDialog<UIPlayRoomJudge>("dialog_judge");
        objJudge.GetComponent<MBDlgBase>().WillActivePlayerGuide = false;
        if (objJudge != null)
        {
            _dlgJudge = objJudge.GetComponent<UIPlayRoomJudge>();
        }
    }

    void _CreateDlgChat()
    {
        GameObject objChat = CreateDialog<UIDanceChat>("dialog_danceChat");
        // The four sub-dialogs are created only when the main chat dialog exists, because they are
        // handed straight to it through SetUI.
        if (objChat != null)
        {
            _dlgChat = objChat.GetComponent<UIDanceChat>();

            UISelectEmoticon emotion = CreateDialog<UISelectEmoticon>("dialog_emoticon").GetComponent<UISelectEmoticon>();
            UIQuickInput quickInput = CreateDialog<UIQuickInput>("dialog_quickInput").GetComponent<UIQuickInput>();
            UIChatVoice voice = CreateDialog<UIChatVoice>("dialog_voice").GetComponent<UIChatVoice>();
            MBDlgBase content = CreateDialog<MBDlgBase>("dialog_danceChatContentOnly").GetComponent<MBDlgBase>();

            _dlgChat.SetUI(emotion, quickInput, voice, content);
        }
    }

    void _CreateDlgAnswer()
    {
        GameObject objAnswer = CreateDialog<UIPlayRoomAnswer>("dialog_answer");
        objAnswer.GetComponent<MBDlgBase>().WillActivePlayerGuide = false;
        if (objAnswer != null)
        {
            _dlgAnswer = objAnswer.GetComponent<UIPlayRoomAnswer>();
            // The answer dialog alone gets the Black modal type; every other dialog keeps whatever
            // the base class sets.
            _dlgAnswer.DlgModalType = MBDlgBase.ModalType.Black;
        }
    }

    void _CreateDlgBonus()
    {
        GameObject objBonus = CreateDialog<UIPlayRoomBonus>("dialog_bonus");
        objBonus.GetComponent<MBDlgBase>().WillActivePlayerGuide = false;
        if (objBonus != null)
        {
            _dlgBonus = objBonus.GetComponent<UIPlayRoomBonus>();
        }
    }

    void _CreateDlgTestResults()
    {
        GameObject objTestResults = CreateDialog<UIPlayRoomTestResults>("dialog_testResults");
        objTestResults.GetComponent<MBDlgBase>().WillActivePlayerGuide = false;
        if (objTestResults != null)
        {
            _dlgTestResults = objTestResults.GetComponent<UIPlayRoomTestResults>();
        }
    }

    void _CreateDlgDissToCool()
    {
        // The "dialog_manual" prefab is the one kept as _dlgDismiss; ShowPlayRoomLR shows it only
        // in the result phase.
        GameObject objDismiss = CreateDialog<MBDlgBase>("dialog_manual");
        objDismiss.GetComponent<MBDlgBase>().WillActivePlayerGuide = false;
        if (objDismiss != null)
        {
            _dlgDismiss = objDismiss.GetComponent<MBDlgBase>();
        }
    }

    /// <summary>
    /// Each step adds one behaviour component to an existing dialog and is skipped when that dialog
    /// is null; these components supply the static Instance objects used by UpdateComboNum,
    /// InitMaxRound, UpdateCurRound, UpdateSelfScore and UseSelfDismissBuff.
    /// </summary>
    void _InitUIComponent()
    {
        _InitDlgLeft();
        _InitDlgRight();
        _InitDlgNote();
        _InitDlgFourPiecesMode();
        _InitDlgCombo();
        _InitDlgSongInfo();
        _InitDlgCountDown();
        _InitDlgDismiss();
    }

    UISprite _GetSprite(string name)
    {
        // Transform.Find matches a child of this root by name or slash-separated path.
        return transform.Find(name).gameObject.GetComponent<UISprite>();
    }

    void _InitDlgLeft()
    {
        if (_dlgLeft != null)
        {
            _dlgLeft.gameObject.AddComponent<UIPlayRoomLeft>();
        }
    }

    void _InitDlgRight()
    {
        if (_dlgRight != null)
        {
            _dlgRight.gameObject.AddComponent<UIPlayRoomRight>();
        }
    }

    void _InitDlgNote()
    {
        if (_dlgNote != null)
        {
            _dlgNote.gameObject.AddComponent<UIPlayRoomNote>();
        }
    }

    void _InitDlgCombo()
    {
        if (_dlgCombo != null)
        {
            _dlgCombo.gameObject.AddComponent<MBStarCombo>();
        }
    }

    void _InitDlgSongInfo()
    {
        if (_dlgSongInfo != null)
        {
            _dlgSongInfo.gameObject.AddComponent<MBPlayRoomMusicDetailInfoNew>();
        }
    }

    void _InitDlgCountDown()
    {
        if (_dlgCountDown != null)
        {
            _dlgCountDown.gameObject.AddComponent<MBStarCountdown1New>();
        }
    }

    void _InitDlgFourPiecesMode()
    {
        if (_dlgFourPiecesModeNote != null)
        {
            _dlgFourPiecesModeNote.gameObject.AddComponent<UIPlayRoomFourPiecesMode>();
        }
    }

    void _InitDlgDismiss()
    {
        if (_dlgDismiss != null)
        {
            _dlgDismiss.gameObject.AddComponent<UIPlayRoomDismiss>();
        }
    }

    public void ShowDlgNote(bool bShow)
    {
        // Hidden and shown only while the room has a valid kind; with PLAYROOM_INVALID_TYPE the
        // call leaves the dialog as it is, even when asked to hide.
        if (_dlgNote != null && RoomState.GetInstance().GetRoomKind() != PlayerRole.PLAYROOM_INVALID_TYPE)
        {
            _dlgNote.Show(bShow);
        }
    }

    public void ShowFourPiecesModeNote(bool bShow)
    {
        if (_dlgFourPiecesModeNote != null && RoomState.GetInstance().GetRoomKind() != PlayerRole.PLAYROOM_INVALID_TYPE)
        {
            _dlgFourPiecesModeNote.Show(bShow);
        }
    }

    /// <summary>
    /// Every call, including ShowMusicInfo(false), starts a new 10-second timer that calls
    /// Show(false). Earlier timers are not cancelled: shown at t=0 and again at t=8, the dialog is
    /// hidden at t=10.
    /// </summary>
    public void ShowMusicInfo(bool bShow)
    {
        if (_dlgSongInfo != null)
        {
            _dlgSongInfo.Show(bShow);
            StartCoroutine(_WaitAndDisableObj(_dlgSongInfo, 10f));
        }
    }

    /// <summary>
    /// Same 10-second auto-hide as the music info; the stage dialog's own OnShowDialog fills its
    /// text.
    /// </summary>
    public void ShowChapterInfo(bool bShow)
    {
        if (_dlgChapterInfo != null)
        {
            _dlgChapterInfo.Show(bShow);
            StartCoroutine(_WaitAndDisableObj(_dlgChapterInfo, 10f));
        }
    }

    public void ShowStarLogo(bool bShow)
    {
        if (_dlgLogo != null)
        {
            _dlgLogo.Show(bShow);
            // Exactly one logo variant is normally active. In lovers mode without question mode
            // only P_qlms_logo shows; in question mode P_yhms_logo shows; outside lovers mode
            // P_touch_logo also shows. The dialog is hidden after 4 seconds.
            NGUITools.SetActive(_dlgLogo.transform.Find("P_touch_logo").gameObject, !GameModeRules.GetInstance().IsLovers());
            NGUITools.SetActive(_dlgLogo.transform.Find("P_yhms_logo").gameObject, GameModeRules.GetInstance().IsQuestion());
            NGUITools.SetActive(_dlgLogo.transform.Find("P_qlms_logo").gameObject, GameModeRules.GetInstance().IsLovers() && !GameModeRules.GetInstance().IsQuestion());
            StartCoroutine(_WaitAndDisableObj(_dlgLogo, 4f));
        }
    }

    public void ShowRoundCountDown(bool bShow)
    {
        if (_dlgCountDown != null && RoomState.GetInstance().GetRoomKind() != PlayerRole.PLAYROOM_INVALID_TYPE)
        {
            _dlgCountDown.Show(bShow);
        }
    }

    /// <summary>
    /// Both winner banners auto-hide 2.5 seconds after each call, independent of bShow.
    /// </summary>
    public void ShowVoteWinner(bool bShow)
    {
        if (_dlgVoteWinner != null && RoomState.GetInstance().GetRoomKind() != PlayerRole.PLAYROOM_INVALID_TYPE)
        {
            _dlgVoteWinner.Show(bShow);
            StartCoroutine(_WaitAndDisableObj(_dlgVoteWinner, 2.5f));
        }
    }

    public void ShowScoreWinner(bool bShow)
    {
        if (_dlgScoreWinner != null && RoomState.GetInstance().GetRoomKind() != PlayerRole.PLAYROOM_INVALID_TYPE)
        {
            _dlgScoreWinner.Show(bShow);
            StartCoroutine(_WaitAndDisableObj(_dlgScoreWinner, 2.5f));
        }
    }

    /// <summary>
    /// Unlike the winner banners, the vote countdown has no timer and stays until
    /// ShowVoteCountDown(false).
    /// </summary>
    public void ShowVoteCountDown(bool bShow)
    {
        if (_dlgVoteCountDown != null && RoomState.GetInstance().GetRoomKind() != PlayerRole.PLAYROOM_INVALID_TYPE)
        {
            _dlgVoteCountDown.Show(bShow);
        }
    }

    public void ShowPlayRoomRank(bool bShow)
    {
        if (_dlgPlayRoomRank != null)
        {
            _dlgPlayRoomRank.Show(bShow);
        }
    }

    /// <summary>
    /// The left and right panels always switch together. The lover explosion follows them only in
    /// lovers mode, and the dismiss dialog only during the result phase, so hiding outside that
    /// phase leaves the dismiss dialog as it was.
    /// </summary>
    public void ShowPlayRoomLR(bool bShow)
    {
        if (RoomState.GetInstance().GetRoomKind() == PlayerRole.PLAYROOM_INVALID_TYPE)
        {
            return;
        }

        if (_dlgLeft != null)
        {
            _dlgLeft.Show(bShow);
        }

        if (_dlgRight != null)
        {
            _dlgRight.Show(bShow);
        }

        if (GameModeRules.GetInstance().IsLovers() && _dlgLoverExplosion != null)
        {
            _dlgLoverExplosion.Show(bShow);
        }

        if (RoomState.GetInstance().IsResultPhase() && _dlgDismiss != null)
        {
            _dlgDismiss.Show(bShow);
        }
    }



    /// <summary>
    /// No action for an invalid room kind; otherwise both halves of the low-HP effect follow bShow
    /// together.
    /// </summary>
    public void ShowLowHp(bool bShow)
    {
        if (RoomState.GetInstance().GetRoomKind() == PlayerRole.PLAYROOM_INVALID_TYPE)
        {
            return;
        }

        if (_dlgLowHpL != null)
        {
            _dlgLowHpL.Show(bShow);
        }

        if (_dlgLowHpR != null)
        {
            _dlgLowHpR.Show(bShow);
        }
    }

    public void ShowPlayRoomJudge(bool bShow)
    {
        if (_dlgJudge != null && RoomState.GetInstance().GetRoomKind() != PlayerRole.PLAYROOM_INVALID_TYPE)
        {
            _dlgJudge.Show(bShow);
        }
    }

    /// <summary>
    /// Runs as a coroutine on this root, so the delayed Show(false) only happens if this root is
    /// still alive after the wait.
    /// </summary>
    IEnumerator _WaitAndDisableObj(MBDlgBase dlg, float time)
    {
        yield return new WaitForSeconds(time);
        dlg.Show(false);
    }

    public void UpdateComboNum(int combo)
    {
        // Reaches the combo component added in _InitDlgCombo through its static Instance; before
        // that exists the update is dropped.
        if (MBStarCombo.Instance != null)
        {
            MBStarCombo.Instance.UpdateComboNum(combo);
        }
    }

    public void ShowCombo(bool bShow)
    {
        if (_dlgCombo != null && RoomState.GetInstance().GetRoomKind() != PlayerRole.PLAYROOM_INVALID_TYPE)
        {
            _dlgCombo.Show(bShow);
        }
    }

    public void ShowExplosion(bool bShow)
    {
        if (_dlgExplosion != null && RoomState.GetInstance().GetRoomKind() != PlayerRole.PLAYROOM_INVALID_TYPE)
        {
            _dlgExplosion.Show(bShow);
        }
    }

    /// <summary>
    /// Passes the flag through to the explosion dialog under the same room-kind gate as
    /// ShowExplosion.
    /// </summary>
    public void ShowExplosionResult(bool b)
    {
        if (_dlgExplosion != null && RoomState.GetInstance().GetRoomKind() != PlayerRole.PLAYROOM_INVALID_TYPE)
        {
            _dlgExplosion.ShowExplosionResult(b);
        }
    }

    public bool IsComboShow()
    {
        // Reports false when the combo dialog was never created.
        if (_dlgCombo != null)
        {
            return _dlgCombo.IsShow();
        }

        return false;
    }

    public bool IsPlayRoomRankShow()
    {
        if (_dlgPlayRoomRank != null)
        {
            return _dlgPlayRoomRank.IsShow();
        }

        return false;
    }

    /// <summary>
    /// The maximum round count is pushed to both the countdown and the right-hand panel, each only
    /// when its component exists.
    /// </summary>
    public void InitMaxRound()
    {
        if (MBStarCountdown1New.Instance != null)
        {
            MBStarCountdown1New.Instance.InitMaxRound();
        }
        if (UIPlayRoomRight.Instance != null)
        {
            UIPlayRoomRight.Instance.InitMaxRound();
        }
    }

    /// <summary>
    /// Same pair of targets as InitMaxRound, for the current round number.
    /// </summary>
    public void UpdateCurRound()
    {
        if (MBStarCountdown1New.Instance != null)
        {
            MBStarCountdown1New.Instance.UpdateCurRound();
        }
        if (UIPlayRoomRight.Instance != null)
        {
            UIPlayRoomRight.Instance.UpdateCurRound();
        }
    }

    public void UpdateSelfScore()
    {
        if (UIPlayRoomLeft.Instance != null)
        {
            UIPlayRoomLeft.Instance.UpdateSelfScore();
        }
    }

    public void UseSelfDismissBuff()
    {
        // Logged before the null check, so the message appears even when no dismiss component
        // exists.
        Debug.Log("*******UpdateSelfDismissNum : UIPlayRoomDismiss********");
        if (UIPlayRoomDismiss.Instance != null)
        {
            UIPlayRoomDismiss.Instance.UseSelfDismissBuffAndUpdate();
        }
    }


    /// <summary>
    /// Unlike ShowPlayRoomRank's siblings, the rank and explosion refreshes are not gated by room
    /// kind; they only need the dialog to exist.
    /// </summary>
    public void UpdatePlayRoomRank()
    {
        if (_dlgPlayRoomRank != null)
        {
            _dlgPlayRoomRank.UpdateRankList();
        }
    }

    //更新爆灯
    public void UpdateExplosion()
    {
        if (_dlgExplosion != null)
        {
            _dlgExplosion.UpdatePlayRoomExplosion();
        }
    }

    public void ShowJudgeResult(JudgeType type)
    {
        // The judge result is dropped for an invalid room kind, matching ShowPlayRoomJudge.
        if (_dlgJudge != null && RoomState.GetInstance().GetRoomKind() != PlayerRole.PLAYROOM_INVALID_TYPE)
        {
            _dlgJudge.ShowJudgeResult(type);
        }

    }

    #region 聊天
    public void ShowChat(bool bShow)
    {
        // Needs a connected network state for both showing and hiding; while disconnected,
        // ShowChat(false) leaves the chat dialog unchanged.
        if (_dlgChat != null && Game.Instance.NetworkState == LANRAREL.NetworkState.Connected)
        {
            _dlgChat.Show(bShow);
        }
    }

    public void UploadVoiceStatus(bool p)
    {
        _dlgChat.UploadVoiceStatus(p);
    }

    public void RefreshMessage()
    {
        _dlgChat.RefreshContent();
    }

    public void AppendMessage(ChatMessage2 msg)
    {
        _dlgChat.AppendMessage(msg);
    }

    public void ForceEndRecord()
    {
        _dlgChat.ForceEndRecord();
    }

    /// <summary>
    /// Unlike the other chat calls here, this one checks _dlgChat for null first.
    /// </summary>
    public void SetInputText(string inputText)
    {
        if (_dlgChat != null)
        {
            _dlgChat.SetInputText(inputText);
        }
    }

    public bool IsChatDlgShow()
    {
        return _dlgChat.IsShow();
    }

    #endregion
}
