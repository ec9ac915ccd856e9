/*
 * Builds the main navigation page. OnPreInit creates the dialog_navigation dialog. OnPostInit
 * wires its buttons, shows the line button only for login status 0, prepares the online-award
 * controls and hands the dialog to the NavigationPresenter. It then sets the presenter's meeting
 * state from FriendMatchManager. Menu and quick buttons share handlers that route on a substring
 * of the clicked object's name, while recharge, meeting and log-in go to other controllers or the
 * presenter.
 */
using UnityEngine;
using ActivityControllers;
using ListItems;
using App.Layout;
using Gameplay;
using DanceGame;


public class UINavigationPageRoot : MBRootBase
{
    private NavigationPresenter _controller;

    private MBDlgBase _dlgNavigation;

    private GameObject _goBtnOnlineAward;

    private UILabel _labelCountDown;

    private UILabel _labelAwarded;

    private UILabel _labelGetAward;

    public UINavigationPageRoot()
    {
    }

    protected override void OnPreInit()
    {
        // Created in OnPreInit so that OnPostInit can read its items and handlers.
        _dlgNavigation = CreateDialog<MBDlgBase>("dialog_navigation").GetComponent<MBDlgBase>();
    }

    protected override void OnPostInit()
    {
        _dlgNavigation.GetEventHandler("Button_meet").onClick = OnClickMeetingButton;
        _dlgNavigation.GetEventHandler("Button_roomList").onClick = OnClickMenuButton;
        _dlgNavigation.GetEventHandler("Button_shop").onClick = OnClickMenuButton;
        _dlgNavigation.GetEventHandler("Button_rank").onClick = OnClickMenuButton;
        _dlgNavigation.GetEventHandler("Button_activity").onClick = OnClickMenuButton;
        _dlgNavigation.GetEventHandler("Button_level").onClick = OnClickMenuButton;
        _dlgNavigation.GetEventHandler("ButtonTask").onClick = OnClickQuickButton;
        _dlgNavigation.GetEventHandler("ButtonActivity").onClick = OnClickQuickButton;
        _dlgNavigation.GetEventHandler("Button_recharge").onClick = OnClickRechargeButton;
        _dlgNavigation.GetEventHandler("Button_logIn").onClick = OnClicklogInButton;

        UIButton buttonLine = _dlgNavigation.GetDlgItem<UIButton>("Button_line");

        if (buttonLine != null)
        {
            // Status 0 shows and wires the line button and 1 hides it; any other value leaves the
            // button as the prefab set it.
            if (ApiManager.PlatformApi.GetLoginStatus() == 0)
            {
                NGUITools.SetActive(buttonLine.gameObject, true);
                _dlgNavigation.GetEventHandler("Button_line").onClick = OnClickLineButton;
            }
            else if (ApiManager.PlatformApi.GetLoginStatus() == 1)
            {
                NGUITools.SetActive(buttonLine.gameObject, false);
            }
        }
        _InitCtrlForOnlineAward();

        // Fetched before SetMeetState below; the click handlers also rely on this field.
        _controller = UIControllerManager.GetUIController<NavigationPresenter>("UINavigationPageController");
        _controller.SetDialog(_dlgNavigation);

        enabled = true;
        // Attended gives (true, true), a room or meet time gives (true, false), and anything else
        // gives (false, false).
        if (FriendMatchManager.GetInstance().GetState() == FriendMatchManager.MatchState.Attended)
        {
            _controller.SetMeetState(true, true);
        }
        else if (FriendMatchManager.GetInstance().GetHasRoom() || FriendMatchManager.GetInstance().IsInMeetTime())
        {
            _controller.SetMeetState(true, false);
        }
        else
        {
            _controller.SetMeetState(false, false);
        }
    }

    private void OnClickLineButton(GameObject go)
    {
    }

    private void OnClickMenuButton(GameObject go)
    {
        // Checks run in order and the first case-sensitive match wins: Button_roomList matches
        // roomList and calls IsReady. A name matching none does nothing.
        string name = go.name;

        if (name.Contains("quickPlay"))
        {
            _controller.Name();
        }
        else if (name.Contains("roomList"))
        {
            _controller.IsReady();
        }
        else if (name.Contains("shop"))
        {
            _controller.OpenShop();
        }
        else if (name.Contains("rank"))
        {
            _controller.OpenFriendRank();
        }
        else if (name.Contains("activity"))
        {
            _controller.OpenActivityList();
        }
        else if (name.Contains("level"))
        {
            _controller.StartRoutine();
        }
    }

    private void OnClickQuickButton(GameObject go)
    {
        // Matches capitalised substrings: ButtonTask hits Task and ButtonActivity hits Activity.
        string name = go.name;

        if (name.Contains("Task"))
        {
            _controller.NoOp();
        }
        else if (name.Contains("Activity"))
        {
            _controller.OpenActivityList();
        }
    }

    private void OnClickRechargeButton(GameObject go)
    {
        // When IsFirstCashAdded is true, the activity controller opens and selects 2800102;
        // otherwise the system status controller's IsReady runs.
        if (LocalPlayer.GetInstance().IsFirstCashAdded())
        {
            ActivityMainController controller = UIControllerManager.GetUIController<ActivityMainController>("UIActivityMainController");
            if (controller != null)
            {
                controller.OpenAndSelect(2800102);
            }
        }
        else
        {
            SysStatusController controller = UIControllerManager.GetUIController<SysStatusController>("UISysStatusController");
            if (controller != null)
            {
                controller.IsReady();
            }
        }
    }

    private void OnClicklogInButton(GameObject go)
    {
        _controller.OpenLiveness();
    }

    private void OnClickMeetingButton(GameObject go)
    {
        FriendCenterController controller = UIControllerManager.GetUIController<FriendCenterController>("UIFriendCenterController");
        if (controller != null)
        {
            // The friend center UI is loaded through DialogManager, and the controller routine
            // starts only in its callback.
            DialogManager.Instance().GetUI(typeof(UIFriendCenterRoot), delegate(Component obj)
            {
                controller.StartRoutine();
            });
        }
    }

    #region New OnlineAward
    private void _InitCtrlForOnlineAward()
    {
        // The log-in button also carries the online-award labels, found by child name with
        // GetComponentNull.
        _goBtnOnlineAward = _dlgNavigation.GetDlgItem("Button_logIn");
        _labelCountDown = ExtendedGameObject.GetComponentNull<UILabel>(_goBtnOnlineAward.transform, "Label_time");
        _labelAwarded = ExtendedGameObject.GetComponentNull<UILabel>(_goBtnOnlineAward.transform, "Label_awardGot");
        _labelGetAward = ExtendedGameObject.GetComponentNull<UILabel>(_goBtnOnlineAward.transform, "Label");
    }

    public void ShowOnlineAward(bool show)
    {
        // Toggles the whole log-in button, not just its labels.
        NGUITools.SetActive(_goBtnOnlineAward, show);
    }
    #endregion
}
