/*
 * Drives the navigation page dialog and routes its buttons to other controllers. The constructor
 * fills DialogEntries and registers a LivenessController. The dialog must be attached through
 * SetDialog before SetVisible, SetMeetState or SetRechargeState do anything. SetVisible registers
 * a visibility rule whose callback is OnClickButton_Close. It also refreshes the recharge label
 * and sets the buttons' enabled look from the network state. Most open methods look up another
 * controller by its registry key, call it, and then hide the main menu through
 * MainMenuController.MainMenuHide.
 */
using ActivityControllers;
using App.Layout;
using DanceGame;
using Gameplay;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ListItems
{
    /// <summary>
    /// 导航页
    /// </summary>
    public class NavigationPresenter : ControllerBase
    {
        //ui窗口
        private MBDlgBase dlg;

        //ui资源
        public List<DialogManager.Condition2> DialogEntries = new List<DialogManager.Condition2>();

        /// <summary>
        /// Registers the liveness controller under "UILivenessController", the same key that
        /// OpenLiveness and CloseLiveness look up later.
        /// </summary>
        public NavigationPresenter(string uctlName) : base(uctlName)
        {
            // This list is the condition set handed to RegisterVisibilityRule in SetVisible. Its
            // single entry is bound to the DialogManager instance that exists when this presenter
            // is constructed.
            this.DialogEntries.Add(new DialogManager.Condition2(DialogManager.Instance().HasActiveBackHandler));
            UIControllerManager.AddUIController(new LivenessController("UILivenessController"));
        }

        //引导加载
        public override IEnumerator CreateRoutine()
        {
            // Only makes sure the UINavigationPageRoot UI exists; the dlg field is filled
            // separately by SetDialog.
            return DialogManager.Instance().EnsureUI(typeof(UINavigationPageRoot));
        }

        //显示ui
        public void SetVisible(bool visible)
        {
            // With no dialog attached, the whole call is a no-op, including the network-based
            // button update below.
            if (dlg != null)
            {
                if (visible)
                {
                    // The rule is registered only on the show path; hiding just calls
                    // dlg.Show(false) and never touches the rule.
                    DialogManager.Instance().RegisterVisibilityRule("NavigationPage", this.DialogEntries, new DialogManager.VisibilityChangedHandler(this.OnClickButton_Close));
                    // The recharge label is refreshed on every show; the flag passed is the
                    // negation of IsFirstCashAdded on the local player.
                    this.SetRechargeState(!LocalPlayer.GetInstance().IsFirstCashAdded());
                }
                // Runs after the rule and the recharge label are set, so the label text is already
                // current when the dialog appears.
                dlg.Show(visible);

                //如果是离线直接禁用按钮
                if (Game.Instance.NetworkState == LANRAREL.NetworkState.Offline)
                {
                    // Button state is recomputed on every SetVisible call, so a change between
                    // offline and online takes effect on the next show or hide.
                    this.SetDisableButton(true);
                }
                else
                {
                    this.SetDisableButton(false);
                }
            }
        }

        /// <summary>
        /// Has no null check on dlg, so it relies on SetVisible's guard. Every child path named
        /// below must exist, because each Find result is dereferenced immediately.
        /// </summary>
        private void SetDisableButton(bool _isDisable)
        {
            var _isEnable = !_isDisable;
            var _layoutBtn = this.dlg.transform.Find("subdialog_navigationButtons");
            // The level, shop, rank and activity buttons follow the flag. Button_roomList under
            // ctrlgroup_new is forced on in both states.
            UIHelper.SetBackgroundActive(_layoutBtn.Find("ctrlgroup_level").Find("Button_level").gameObject, _isEnable);
            UIHelper.SetBackgroundActive(_layoutBtn.Find("ctrlgroup_shop").Find("Button_shop").gameObject, _isEnable);
            UIHelper.SetBackgroundActive(_layoutBtn.Find("ctrlgroup_rank").Find("Button_rank").gameObject, _isEnable);
            UIHelper.SetBackgroundActive(_layoutBtn.Find("ctrlgroup_activity").Find("Button_activity").gameObject, _isEnable);
            UIHelper.SetBackgroundActive(_layoutBtn.Find("ctrlgroup_new").Find("Button_roomList").gameObject, true);

            // Each group has a normal sprite and a matching "_disable" sprite that get opposite
            // values, so exactly one of each pair is visible. For example, offline gives _isEnable
            // false: the normal sprites hide and the "_disable" ones show.
            NGUITools.SetActive(_layoutBtn.Find("ctrlgroup_activity").Find("Sprite (chinese_login_sprite_b12)").gameObject, _isEnable);
            NGUITools.SetActive(_layoutBtn.Find("ctrlgroup_activity").Find("Sprite (chinese_login_sprite_b12)_disable").gameObject, _isDisable);
            NGUITools.SetActive(_layoutBtn.Find("ctrlgroup_activity").Find("Sprite (common_login_sprite_a102)").gameObject, _isEnable);
            NGUITools.SetActive(_layoutBtn.Find("ctrlgroup_activity").Find("Sprite (common_login_sprite_a102)_disable").gameObject, _isDisable);

            NGUITools.SetActive(_layoutBtn.Find("ctrlgroup_rank").Find("Sprite (chinese_login_sprite_b14)").gameObject, _isEnable);
            NGUITools.SetActive(_layoutBtn.Find("ctrlgroup_rank").Find("Sprite (chinese_login_sprite_b14)_disable").gameObject, _isDisable);
            NGUITools.SetActive(_layoutBtn.Find("ctrlgroup_rank").Find("Sprite (common_login_sprite_a102)").gameObject, _isEnable);
            NGUITools.SetActive(_layoutBtn.Find("ctrlgroup_rank").Find("Sprite (common_login_sprite_a102)_disable").gameObject, _isDisable);

            NGUITools.SetActive(_layoutBtn.Find("ctrlgroup_shop").Find("Sprite (chinese_login_sprite_b13)").gameObject, _isEnable);
            NGUITools.SetActive(_layoutBtn.Find("ctrlgroup_shop").Find("Sprite (chinese_login_sprite_b13)_disable").gameObject, _isDisable);
            NGUITools.SetActive(_layoutBtn.Find("ctrlgroup_shop").Find("Sprite (common_login_sprite_a102)").gameObject, _isEnable);
            NGUITools.SetActive(_layoutBtn.Find("ctrlgroup_shop").Find("Sprite (common_login_sprite_a102)_disable").gameObject, _isDisable);

            NGUITools.SetActive(_layoutBtn.Find("ctrlgroup_level").Find("Sprite (chinese_login_sprite_b15)").gameObject, _isEnable);
            NGUITools.SetActive(_layoutBtn.Find("ctrlgroup_level").Find("Sprite (chinese_login_sprite_b15)_disable").gameObject, _isDisable);
            NGUITools.SetActive(_layoutBtn.Find("ctrlgroup_level").Find("Sprite (common_login_sprite_a102)").gameObject, _isEnable);
            NGUITools.SetActive(_layoutBtn.Find("ctrlgroup_level").Find("Sprite (common_login_sprite_a102)_disable").gameObject, _isDisable);

            // The ctrlgroup_new sprites are fixed to the normal look whatever the flag, matching
            // its always-enabled button.
            NGUITools.SetActive(_layoutBtn.Find("ctrlgroup_new").Find("Sprite (chinese_login_sprite_b16)").gameObject, true);
            NGUITools.SetActive(_layoutBtn.Find("ctrlgroup_new").Find("Sprite (chinese_login_sprite_b16)_disable").gameObject, false);
            NGUITools.SetActive(_layoutBtn.Find("ctrlgroup_new").Find("Sprite (common_login_sprite_a102)").gameObject, true);
            NGUITools.SetActive(_layoutBtn.Find("ctrlgroup_new").Find("Sprite (common_login_sprite_a102)_disable").gameObject, false);

            var top = this.dlg.transform.Find("subdialog_topButtons");
            // The top buttons need both conditions. When offline they stay hidden even if the
            // config's IsTopButtonOpen is true.
            NGUITools.SetActive(top.gameObject, _isEnable && Metadata.Config.Item<Metadata.NavigationPageConfig>().IsTopButtonOpen);
        }

        /// <summary>
        /// Attaches the dialog that every other member works against; until this is called, the
        /// dialog-dependent methods do nothing.
        /// </summary>
        public void SetDialog(MBDlgBase dlg)
        {
            this.dlg = dlg;
            dlg.Root.LifeTime = -1f;
        }

        public void StartRoutine()
        {
            ChapterController _unctrl = UIControllerManager.GetUIController<ChapterController>("UIChapterController");
            // The || short-circuits, so the chapter controller's StartRoutine runs only when its
            // Name() returns false. If either returns true everything is hidden; otherwise
            // OpenProgress is called with -1 for all three arguments.
            if (_unctrl.Name() || _unctrl.StartRoutine())
            {
                _unctrl.HideAll();
            }
            else
            {
                _unctrl.OpenProgress(-1, -1, -1);
            }

            var _ctrl = UIControllerManager.GetUIController<MainMenuController>("UIMainMenuController");
            _ctrl.MainMenuHide();
        }

        /// <summary>
        /// Calls QuickJoinRandomRoom on the controller registered as "UIWaitHallController", then
        /// hides the main menu.
        /// </summary>
        public void Name()
        {
            HallRoomPage _uctrl = UIControllerManager.GetUIController<HallRoomPage>("UIWaitHallController");
            _uctrl.QuickJoinRandomRoom();

            var _ctrl = UIControllerManager.GetUIController<MainMenuController>("UIMainMenuController");
            _ctrl.MainMenuHide();
        }

        /// <summary>
        /// Uses the same wait-hall controller as Name(), but calls OpenWaitHallRoom(true) instead
        /// of quick-joining.
        /// </summary>
        public void IsReady()
        {
            HallRoomPage _uctrl = UIControllerManager.GetUIController<HallRoomPage>("UIWaitHallController");
            _uctrl.OpenWaitHallRoom(true);

            var _ctrl = UIControllerManager.GetUIController<MainMenuController>("UIMainMenuController");
            _ctrl.MainMenuHide();
        }

        public void OpenShop()
        {
            ShopController uie = UIControllerManager.GetUIController<ShopController>("UIShopController");
            // The value passed to SetShopOpen is the negation of the shop controller's own
            // IsReady() result.
            uie.SetShopOpen(!uie.IsReady());

            var _ctrl = UIControllerManager.GetUIController<MainMenuController>("UIMainMenuController");
            _ctrl.MainMenuHide();
        }

        public void OpenFriendRank()
        {
            RankController er = UIControllerManager.GetUIController<RankController>("UIRankController");
            Debug.Log("****Get Line friend*****");
            // Requests the LineFriendStagePoint rank table, passing the negation of the rank
            // controller's Name() result as the first argument.
            er.ShowRank(!er.Name(), RankManager.RankTable.LineFriendStagePoint);

            var _ctrl = UIControllerManager.GetUIController<MainMenuController>("UIMainMenuController");
            _ctrl.MainMenuHide();
        }

        /// <summary>
        /// Has the same body as OpenActivityList.
        /// </summary>
        public void OpenActivity()
        {
            ActivityMainController _ctrl = UIControllerManager.GetUIController<ActivityMainController>("UIActivityMainController");
            _ctrl.StartRoutine();

            var _ctrlMenu = UIControllerManager.GetUIController<MainMenuController>("UIMainMenuController");
            _ctrlMenu.MainMenuHide();
        }
        /// <summary>
        /// Intentionally has an empty body.
        /// </summary>
        public void NoOp()
        {
        }

        public void OpenActivityList()
        {
            ActivityMainController _ctrl = UIControllerManager.GetUIController<ActivityMainController>("UIActivityMainController");
            _ctrl.StartRoutine();

            var _ctrlMenu = UIControllerManager.GetUIController<MainMenuController>("UIMainMenuController");
            _ctrlMenu.MainMenuHide();
        }

        //活跃度
        public void OpenLiveness()
        {
            var _ctrl = UIControllerManager.GetUIController<LivenessController>("UILivenessController");
            // If no controller is registered under that key, the call is silently ignored; the
            // same holds in CloseLiveness.
            if (_ctrl != null)
            {
                _ctrl.Name();
            }
        }

        public void CloseLiveness()
        {
            var _ctrl = UIControllerManager.GetUIController<LivenessController>("UILivenessController");
            if (_ctrl != null)
            {
                _ctrl.IsReady();
            }
        }

        /// <summary>
        /// Called by DialogManager through the rule registered in SetVisible, and it inverts its
        /// argument: true hides the dialog and false shows it. It relies on dlg being set, which
        /// holds because the rule is only registered after SetVisible's null check.
        /// </summary>
        private void OnClickButton_Close(bool visible)
        {
            if (visible)
            {
                this.dlg.Show(false);
            }
            else
            {
                this.dlg.Show(true);
            }
        }

        /// <summary>
        /// Shows or hides Button_meet and sets its label text from FriendCenterConfig: meetDoing
        /// when isDobbing is true, otherwise meetActivityDoing. A missing label leaves the text
        /// unchanged.
        /// </summary>
        public void SetMeetState(bool _visible, bool isDobbing)
        {
            if (this.dlg != null)
            {
                UIButton meetBtn = this.dlg.GetDlgItem<UIButton>("Button_meet");
                UILabel label = ExtendedGameObject.GetComponentNull<UILabel>(meetBtn.transform, "Label");
                if (meetBtn != null)
                {
                    NGUITools.SetActive(meetBtn.gameObject, _visible);
                }
                if (label != null)
                {
                    if (isDobbing)
                    {
                        label.text = Metadata.Config.Item<Metadata.FriendCenterConfig>().meetDoing;
                    }
                    else
                    {
                        label.text = Metadata.Config.Item<Metadata.FriendCenterConfig>().meetActivityDoing;
                    }
                }
            }
        }

        /// <summary>
        /// Called from SetVisible on every show. true selects firstRechargeHint and false selects
        /// notFirstRechargeHint from RechargeActivityConfig. A missing dialog, button or label
        /// leaves the text untouched, but the flag is still logged.
        /// </summary>
        public void SetRechargeState(bool isFirstRecharge)
        {
            DebugLog.Config("SetRechargeState:isFirstRecharge", new object[]
{
                isFirstRecharge
});
            if (this.dlg != null)
            {
                UIButton rechargeBtn = this.dlg.GetDlgItem<UIButton>("Button_recharge");
                if (rechargeBtn != null)
                {
                    UILabel label = ExtendedGameObject.GetComponentNull<UILabel>(rechargeBtn.transform, "Label");
                    if (label != null)
                    {
                        Metadata.RechargeActivityConfig _cfg = Metadata.Config.Item<Metadata.RechargeActivityConfig>();
                        if (isFirstRecharge)
                        {
                            label.text = _cfg.firstRechargeHint;
                        }
                        else
                        {
                            label.text = _cfg.notFirstRechargeHint;
                        }
                    }
                }
            }
        }
    }
}
