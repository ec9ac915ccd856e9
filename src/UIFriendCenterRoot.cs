/*
 * Creates five friend-center dialogs, the FriendCenterController and the links between them, and
 * moves the user between the dialogs as the friend-search and meet-match flow advances. OnPreInit
 * builds each dialog from its named prefab and looks up the controller, and OnPostInit then hands
 * this root to that controller through SetView. The public methods open, fill or hide dialogs.
 * Several of them also write a MatchState into the FriendMatchManager singleton before switching
 * the search dialog's meet page, so the stored state and the visible page agree. Every dialog call
 * is guarded by a null check on its field.
 */
using UnityEngine;
using ActivityControllers;
using ListItems;
using Metadata;

public class UIFriendCenterRoot : MBRootBase
{
    /// <summary>
    /// Looked up by name in OnPreInit, and given this root as its view at the end of OnPostInit.
    /// </summary>
    FriendCenterController _controller;
    UISearchFriendDlg _dlgSearchFriend = null;
    UISearchFriendResultDlg _dlgSearchFriendResult = null;
    UICreateMeetRoomDlg _dlgCreateMeetRoom = null;
    UIMeetMoodInputDlg _dlgMeetMoodInput = null;
    UIMeetMatchDlg _dlgMeetMatch = null;

    protected override void OnPreInit()
    {
        // Each field holds the component of a dialog created from the named prefab. The later
        // methods test these fields for null, so a dialog that failed to build is skipped rather
        // than used.
        _dlgSearchFriend = CreateDialog<UISearchFriendDlg>("dialog_findFriend").GetComponent<UISearchFriendDlg>();
        _dlgSearchFriendResult = CreateDialog<UISearchFriendResultDlg>("dialog_interaction").GetComponent<UISearchFriendResultDlg>();
		_dlgCreateMeetRoom = CreateDialog<UICreateMeetRoomDlg>("dialog_createroom").GetComponent<UICreateMeetRoomDlg>();
        _dlgMeetMoodInput = CreateDialog<UIMeetMoodInputDlg>("dialog_inputMessage").GetComponent<UIMeetMoodInputDlg>();
        _dlgMeetMatch = CreateDialog<UIMeetMatchDlg>("dialog_meet").GetComponent<UIMeetMatchDlg>();
        _controller = UIControllerManager.GetUIController<FriendCenterController>("UIFriendCenterController");
    }

    protected override void OnPostInit()
    {
        InitUIComponent();
        RegisterEvent();
        // This comes last, after the dialog fields have been filled in OnPreInit, so the
        // controller receives a view whose dialogs already exist.
        _controller.SetView(this);
    }

    private void InitUIComponent()
    {
        
    }

    private void RegisterEvent()
    {
        
    }

    public void ShowMainFrame()
    {
        if (_dlgSearchFriend != null)
        {
            _dlgSearchFriend.DoModal();
        }
    }

    public void OnUpdateSearchFriends()
    {
        if (_dlgSearchFriendResult != null)
        {
            // The result dialog is shown first and then refreshed, so its list reflects the latest
            // search data each time it opens.
            _dlgSearchFriendResult.DoModal();
            _dlgSearchFriendResult.UpdateUI();
        }
    }

    /// <summary>
    /// The photo goes only to dialogs currently on screen. Each receiving dialog then checks
    /// whether the server and role ids belong to the person it displays.
    /// </summary>
    public void OnGetPhoto(int serverID, long roleID, Texture2D texture, bool issmall)
    {
        if (_dlgSearchFriendResult != null && _dlgSearchFriendResult.IsShow())
        {
            _dlgSearchFriendResult.UpdatePhoto(serverID, roleID, texture, issmall);
        }

        if (_dlgMeetMatch != null && _dlgMeetMatch.IsShow())
        {
            _dlgMeetMatch.UpdatePhoto(serverID, roleID, texture, issmall);
        }

        if (_dlgSearchFriend != null && _dlgSearchFriend.IsShow())
        {
            _dlgSearchFriend.UpdatePhoto(serverID, roleID, texture, issmall);
        }
    }

    public void ShowCreateMeetRoomUI()
    {
        if (_dlgCreateMeetRoom != null)
        {
            // The scene list is loaded before the modal opens, so the dialog never appears with an
            // empty list.
            _dlgCreateMeetRoom.LoadSceneList();
            _dlgCreateMeetRoom.DoModal();
        }
    }

    public void ShowMeetMoodInputUI()
    {
        if (_dlgMeetMoodInput != null)
        {
            _dlgMeetMoodInput.DoModal();
        }
    }

    public void CloseMeetMoodInputUI()
    {
        if (_dlgMeetMoodInput != null && _dlgMeetMoodInput.IsShow())
        {
            _dlgMeetMoodInput.Show(false);
        }
    }

    public void OnUpdateMeetMatchData()
    {
        // The search dialog is hidden before the match dialog opens. The match dialog is filled
        // through UpdateUI before DoModal, so it opens already showing the match.
        if (_dlgSearchFriend != null)
        {
            _dlgSearchFriend.Show(false);
        }

        if (_dlgMeetMatch != null)
        {
            _dlgMeetMatch.UpdateUI();
            _dlgMeetMatch.DoModal();
        }
    }

    public void CloseMeetMatchDlg()
    {
        if (_dlgMeetMatch != null && _dlgMeetMatch.IsShow())
        {
            _dlgMeetMatch.Show(false);
        }
    }

    void ShowWaitStartPage()
    {
        // The manager state is set even when the search dialog is hidden. Only the page switch
        // depends on the dialog being visible.
        FriendMatchManager.GetInstance().SetState(FriendMatchManager.MatchState.Idle);

        if (_dlgSearchFriend != null && _dlgSearchFriend.IsShow())
        {
            _dlgSearchFriend.SwitchToMeetPage(FriendMatchManager.MatchState.Idle);
        }
    }

    void ShowStartPage()
    {
        FriendMatchManager.GetInstance().SetState(FriendMatchManager.MatchState.InMeetTime);

        if (_dlgSearchFriend != null && _dlgSearchFriend.IsShow())
        {
            _dlgSearchFriend.SwitchToMeetPage(FriendMatchManager.MatchState.InMeetTime);
        }
    }

    /// <summary>
    /// When IsInMeetTime returns false, the Idle page is shown, and when it returns true, the
    /// InMeetTime page is shown. Both paths also store that state in the manager.
    /// </summary>
    public void ShowWaitStartOrStartPage()
    {
        if (!FriendMatchManager.GetInstance().IsInMeetTime())
        {
            ShowWaitStartPage();
        }
        else
        {
            ShowStartPage();
        }
    }


    public void ShowMatchingPage()
    {
        FriendMatchManager.GetInstance().SetState(FriendMatchManager.MatchState.Matching);

        // The state becomes Matching in every case, but the mood input is hidden only when both
        // dialogs exist.
        if (_dlgMeetMoodInput != null && _dlgSearchFriend != null)
        {
            _dlgMeetMoodInput.Show(false);
            if (_dlgSearchFriend.IsShow())
            {
                _dlgSearchFriend.SwitchToMeetPage(FriendMatchManager.MatchState.Matching);
            }
        }
    }

    /// <summary>
    /// Runs when the match countdown ends. It closes the match dialog, marks the user as Attended,
    /// reopens the search dialog and sets both navigation meet flags to true.
    /// </summary>
    public void MeetMatchTimerNotify()
    {
        if (_dlgMeetMatch != null)
        {
            _dlgMeetMatch.Show(false);
        }

        if (_dlgSearchFriend != null)
        {
            // The stored value is an end time, not a count. With a server time of 1000 and a
            // meetContinueTime of 300, the value stored is 1300.
            FriendMatchManager.GetInstance().SetRoomCount(FriendMatchManager.GetInstance().GetServerTime() + Config.Item<FriendCenterConfig>().meetContinueTime);
            FriendMatchManager.GetInstance().SetState(FriendMatchManager.MatchState.Attended);

            ShowMainFrame();

            NavigationPresenter navigation = UIControllerManager.GetUIController<NavigationPresenter>("UINavigationPageController");
            if (navigation != null)
            {
                navigation.SetMeetState(true, true);
            }
        }
    }

    /// <summary>
    /// Runs when the meeting period ends. It stops the search dialog's meeting timer, picks the
    /// wait or start page and clears the current match data.
    /// </summary>
    public void MeetingTimerNotify()
    {
        if (_dlgSearchFriend != null)
        {
            _dlgSearchFriend.MeetingTimerStop();
            ShowWaitStartOrStartPage();
        }

        FriendMatchManager.CurrentMatch eventdata = FriendMatchManager.GetInstance().GetCurrentMatch();

        if (eventdata != null)
        {
            eventdata.Reset();
        }

        NavigationPresenter _navigation = UIControllerManager.GetUIController<NavigationPresenter>("UINavigationPageController");
        if (_navigation != null)
        {
            // The first navigation flag stays true while the user still has a room or the meet
            // period is still open. The second flag is false on both branches, unlike the true,
            // true set in MeetMatchTimerNotify.
            if (FriendMatchManager.GetInstance().GetHasRoom() || FriendMatchManager.GetInstance().IsInMeetTime())
            {
                _navigation.SetMeetState(true, false);
            }
            else
            {
                _navigation.SetMeetState(false, false);
            }
        }
    }

    public void MeetWaitStartTimerNotify()
    {
        if (_dlgSearchFriend != null)
        {
            // Unlike ShowStartPage, the state changes here only when the search dialog exists. The
            // wait timer is stopped whether or not the dialog is visible.
            FriendMatchManager.GetInstance().SetState(FriendMatchManager.MatchState.InMeetTime);
            _dlgSearchFriend.MeetWaitStartTimerStop();
            if (_dlgSearchFriend.IsShow())
            {
                _dlgSearchFriend.SwitchToMeetPage(FriendMatchManager.MatchState.InMeetTime);
            }
        }
    }

    public void MeetMatchClose()
    {
        if (_dlgMeetMatch != null)
        {
            _dlgMeetMatch.Show(false);
        }

        // The page is chosen before the search dialog reopens, so it opens on the correct meet
        // page.
        ShowWaitStartOrStartPage();

        if (_dlgSearchFriend != null)
        {
            _dlgSearchFriend.DoModal();
        }
    }

    public void EnableMeetRoomButton(bool enable)
    {
        if (_dlgSearchFriend != null)
        {
            _dlgSearchFriend.EnableMeetRoomButton(enable);
        }
    }
}
