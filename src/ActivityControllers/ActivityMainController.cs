/*
 * Drives the activity center. It keeps the id of the selected activity, binds that activity's
 * change events, and hands detail drawing to an ActivityHandler made for the selection. The
 * activity manager's refresh and clear listeners redraw the list. Every selection path ends in
 * ChangeSelectActivity, which swaps event bindings, resets the activity and redraws the detail
 * through RefreshStepsController. The UI root arrives through SetRoot and is shared with the
 * current handler. Accumulated-login server replies reach signInfo through static handlers, and a
 * nested presenter runs the resign dialog.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace ActivityControllers
{
    public class ActivityMainController : ListItems.ControllerBase
    {
        /// <summary>
        /// UI root for the whole center. It is null until SetRoot runs, and most drawing steps
        /// return early or are skipped while it is null.
        /// </summary>
        UIActivityRoot ui;
        /// <summary>
        /// Cached handler for the selected activity. CurrentSubController replaces it when its
        /// activity no longer matches curSelectActivityId. Several page methods read this field
        /// directly and do nothing while it is null.
        /// </summary>
        ActivityHandler detailController = null;
        ResignDialogPresenter resignDialog;
        // declaration
        const int DAY_FOR_ACCUMULATE_LOGIN = 10;
        /// <summary>
        /// -1 means nothing is selected; RefreshActivityList then picks the first listed activity.
        /// </summary>
        int curSelectActivityId = -1;
        /// <summary>
        /// Latest accumulated-login status. The notify handler writes it, and a successful claim
        /// updates it in place; it stays null until the first notify.
        /// </summary>
        LANRAREL.Rpcdata.AccumulateLoginStatus signInfo;
        /// <summary>
        /// Subscribes to the activity manager's list events, which Unsubscribe must remove again.
        /// Also creates the resign presenter and registers a HiddenBuyController under the name
        /// UIHiddenBuyController.
        /// </summary>
        public ActivityMainController(string k) : base(k)
        {
            Activities.ActivityManager.GetInstance().AddActivityRefreshListener(OnActivityListRefresh);
            Activities.ActivityManager.GetInstance().AddActivityClearedListener(OnActivityListRemoved);
            this.SetResignDialog(new ResignDialogPresenter());
            ListItems.UIControllerProvider.GetStartServerActivity();
            UIControllerManager.AddUIController(new HiddenBuyController("UIHiddenBuyController"));
        }
        public override void Unsubscribe()
        {
            Activities.ActivityManager.GetInstance().RemoveActivityRefreshListener(OnActivityListRefresh);
            Activities.ActivityManager.GetInstance().RemoveActivityClearedListener(OnActivityListRemoved);
            // Unbinding uses the still-current selection id, so the events ChangeSelectActivity
            // added are taken off that same activity.
            this.BindCurActivity(curSelectActivityId, false);
        }
        public override System.Collections.IEnumerator CreateRoutine()
        {
            return null;
        }
        // api 
        public void SelectActivityItem(Activities.ActivityAward xu)
        {
            // Selection goes by template id, the same id CurrentSubController compares and
            // GetActivity looks activities up by.
            ChangeSelectActivity(xu.Template.id);
        }
        public void StartRoutine()
        {
            // OpenActivityUI runs once the UIActivityRoot dialog is available. It draws through
            // the ui field rather than the component it receives, so SetRoot must have set that
            // field by then.
            global::DanceGame.DialogManager.Instance().GetUI(typeof(UIActivityRoot), new System.Action<Component>(OpenActivityUI));
        }
        public void OpenAndSelect(int selectActivityID)
        {
            // The final selection is selectActivityID whether GetUI calls back at once or later. A
            // later OpenActivityUI reselects the current id rather than the first entry, unless
            // that id is -1.
            StartRoutine();
            ChangeSelectActivity(selectActivityID);
        }

        public IEnumerator Name()
        {
            // Coroutine for the continuous-login panel. It ends at once when reward_status is 127
            // or the login day is past DAY_FOR_ACCUMULATE_LOGIN (10), e.g. day 11. signInfo must
            // be set before this runs.
            if (GetAccumulateStatus().reward_status == 127 || GetAccumulateStatus().day > DAY_FOR_ACCUMULATE_LOGIN)
                yield break;
            bool isUIDone = false;
            // Input stays disabled until the dialog callback. It is turned back on there only when
            // no player guide is running, so a running guide keeps control of input.
            global::DanceGame.DialogManager.Instance().SetInputMode(global::DanceGame.DialogManager.InputMode.Disabled);
            global::DanceGame.DialogManager.Instance().GetUI(typeof(UIActivityRoot), obj=>
            {
                if (!global::Gameplay.PlayerGuideManager.Instance().IsGuideRunning())
                    global::DanceGame.DialogManager.Instance().SetInputMode(global::DanceGame.DialogManager.InputMode.Enabled);
                if (ui != null)
                    ui.ShowContinuousLogin(true);
                isUIDone = true;
            });
            // Waits first for the callback, then for as long as the panel stays visible, so a
            // caller yielding this routine resumes only after the panel closes.
            while (!isUIDone || (ui != null && ui.IsContinuousLoginShow()))
                yield return null;
        }
        public bool IsReady()
        {
            return ui != null && ui.IsContinuousLoginShow();
        }
        public void HideAll()
        {
            if (ui != null)
                ui.ShowAll(false);
        }
        /// <summary>
        /// Also passes the root to an existing handler, because CurrentSubController attaches the
        /// root only to handlers it creates. Ready follows whether a root is set.
        /// </summary>
        public void SetRoot(UIActivityRoot root)
        {
            ui = root;
            if (detailController != null)
                detailController.SetActivityRoot(root);
            Ready = ui != null;
        }
        public void SendToSubController(string code)
        {
            // A gift-card code is forwarded only when the current handler is a GiftCardActivity;
            // otherwise the code is dropped.
            if (CurrentSubController() != null && CurrentSubController() is GiftCardActivity)
                (CurrentSubController() as GiftCardActivity).UseGiftCard(code);
        }
        public void ShowSignUpPage()
        {
            // These page methods use the cached handler as it is, without CurrentSubController's
            // re-check. They do nothing when that handler is missing or of another type.
            DailySignActivity controller = detailController as DailySignActivity;
            if (controller != null)
                controller.OpenDetail();
        }
        public void ShowResignPage()
        {
            ShoppingCartActivity controller = detailController as ShoppingCartActivity;
            if (controller != null)
                controller.OpenDetail();
        }
        public void HideResignPage()
        {
            // Hiding the resign page redraws the shopping-cart detail rather than closing
            // anything.
            ShoppingCartActivity controller = detailController as ShoppingCartActivity;
            if (controller != null)
                controller.RefreshDetail();
        }
        public void HideSignUpPage()
        {
            DailySignActivity controller = detailController as DailySignActivity;
            if (controller != null)
                controller.RefreshDetail();
        }
        public void SetSignUpArgs(global::Activities.DailySignActivity.DailySignRewardSlot args)
        {
            // Claims the given sign slot through the daily-sign handler.
            DailySignActivity controller = detailController as DailySignActivity;
            if (controller != null)
                controller.ObtainSignReward(args);
        }
        public void RefreshSubPanel()
        {
            // Resolves the handler for the current selection first, so a stale cached handler is
            // replaced before OpenDetail runs.
            CurrentSubController().OpenDetail();
        }
        public void SetSubPanelIndex(int index)
        {
            // The index goes to an ItemSelectActivity handler; other handler types ignore it.
            ItemSelectActivity controller = CurrentSubController() as ItemSelectActivity;
            if (controller != null)
                controller.ApplyItem(index);
        }
        // api.end

        public ResignDialogPresenter GetResignDialog()
        {
            return resignDialog;
        }
        public void SetResignDialog(ResignDialogPresenter value)
        {
            resignDialog = value;
        }
        public LANRAREL.Rpcdata.AccumulateLoginStatus GetAccumulateStatus()
        {
            return signInfo;
        }
        public void SetAccumulateStatus(LANRAREL.Rpcdata.AccumulateLoginStatus value)
        {
            signInfo = value;
        }
        internal void OnAccumulateLoginObtained(LANRAREL.AccumulateLoginObtainReward_Re re)
        {
            // retcode 0 marks success; any other code leaves both the status and the UI unchanged.
            if (re.retcode == 0)
            {
                // reward_status is a bitmask with bit n-1 for day n. Claiming day 3 ORs in 1 << 2
                // = 4, so a status of 3 becomes 7.
                GetAccumulateStatus().reward_status |= 1 << (re.day_number - 1);
                if (ui != null)
                    ui.RefreshAccumulateLogin(re.day_number);
            }
        }
        /// <summary>
        /// The server's continuous-login status and claim replies go to the event center's
        /// controller, made here when the hall has not made it yet; registered when the game
        /// (re)starts.
        /// </summary>
        public static void RegisterHandlers()
        {
            const string owner = "ActivityMainController";
            global::DanceGame.MessageBus.Register(owner, LANRAREL.AccumulateLoginStatusNotify.COMMAND_TYPE, 3000, new global::DanceGame.MessageBus.CommandHandler(OnAccumulateLoginStatus));
            global::DanceGame.MessageBus.Register(owner, LANRAREL.AccumulateLoginObtainReward_Re.COMMAND_TYPE, 3000, new global::DanceGame.MessageBus.CommandHandler(OnAccumulateLoginObtainReward));
        }
        /// <summary>
        /// Being static, both handlers reach the controller through
        /// UIControllerProvider.GetActivityMain on every message.
        /// </summary>
        static bool OnAccumulateLoginStatus(LANRAREL.Command command)
        {
            ListItems.UIControllerProvider.GetActivityMain().SetAccumulateStatus(((LANRAREL.AccumulateLoginStatusNotify)command).status);
            return true;
        }
        static bool OnAccumulateLoginObtainReward(LANRAREL.Command command)
        {
            ListItems.UIControllerProvider.GetActivityMain().OnAccumulateLoginObtained((LANRAREL.AccumulateLoginObtainReward_Re)command);
            return true;
        }
        void OpenActivityUI(Component obj)
        {
            // Draw order: show the root, fill the list (which also selects an activity), redraw
            // the detail for that selection, hide the main and action menus, fire the OpenActivity
            // guide event, then scroll the list to the selection.
            ui.Show(true);
            RefreshActivityList();
            RefreshStepsController();
            MainMenuController menuController = UIControllerManager.GetUIController<MainMenuController>("UIMainMenuController");
            menuController.MainMenuHide();
            menuController.ActionMenuHide();
            global::Gameplay.PlayerGuideManager.Instance().TryTriggerEvent("OpenActivity");
            ui.JumpToSelectedActivity();
        }
        public ActivityHandler CurrentSubController()
        {
            if (detailController != null)
            {
                // A handler is kept only while its activity is the selected one; otherwise its
                // activity is cleared and the handler dropped. For example, switching from 5 to 8
                // discards the handler for 5 and builds one for 8.
                if (detailController.GetCurrentActivity() == null || curSelectActivityId != detailController.GetCurrentActivity().Template.id)
                {
                    detailController.SetCurrentActivity(null);
                    detailController = null;
                }
            }
            if (detailController == null)
            {
                // The new handler comes from ActivityHandler.GetHandler for the looked-up activity
                // and may be null. The root is attached here only to newly made handlers.
                detailController = ActivityHandler.GetHandler(Activities.ActivityManager.GetInstance().GetActivity(curSelectActivityId));
                if (detailController != null)
                    detailController.SetActivityRoot(ui);
            }
            return detailController;
        }

        /// <summary>
        /// The activity the detail panel shows, or null when none is selected.
        /// </summary>
        public Activities.ActivityAward GetCurrentActivity()
        {
            ActivityHandler handler = CurrentSubController();
            return handler != null ? handler.GetCurrentActivity() : null;
        }
        void OnActivityListRefresh(int index)
        {
            // List events are ignored while the current world is a PlayRoom; the cleared event
            // below follows the same rule.
            if (global::Gameplay.WorldBase.Current().WorldType() != Metadata.WorldType.PlayRoom)
                RefreshActivityList();
        }
        void OnActivityListRemoved()
        {
            if (global::Gameplay.WorldBase.Current().WorldType() != Metadata.WorldType.PlayRoom)
                RemoveActivityList(); 
        }
        void RefreshStepsController()
        {
            // Also serves as the bound activity's Callback, so data changes on the selected
            // activity redraw the detail. Nothing is drawn before a root exists.
            if (ui == null)
            {
                return;
            }
            // 获取后端活动数据
            if (curSelectActivityId < 0)
            {
                // With no selection, the handler's detail is cleared.
                CurrentSubController().ClearDetail();
            }
            else
            {
                Activities.ActivityAward a = Activities.ActivityManager.GetInstance().GetActivity(curSelectActivityId);
                // The activity is set before the second CurrentSubController call, so that call
                // sees a matching id and keeps the same handler for RefreshDetail.
                CurrentSubController().SetCurrentActivity(a);
                CurrentSubController().RefreshDetail();
            }
        }
        void RefreshActivityList()
        {
            // Fills the UI list, then reselects. With no selection and a non-empty list, the first
            // activity is chosen. Otherwise the current id is selected again, which resets that
            // activity and redraws its detail without rebinding events.
            List<Activities.ActivityAward> a = Activities.ActivityManager.GetInstance().GetActivities();
            // 刷新活动的界面
            if (ui != null)
                ui.RefreshList(a);
            // 自动选择活动
            if (curSelectActivityId == -1 && a.Count > 0)
                this.ChangeSelectActivity(a[0].Template.id);
            else
                this.ChangeSelectActivity(curSelectActivityId);
        }
        /// <summary>
        /// 服务器活动监听生死
        /// </summary>
        void RemoveActivityList()
        {
            // Only the UI list is emptied; the selected id and its event bindings stay as they
            // are.
            if (ui != null)
                ui.RefreshList(null);
        }
        /// <summary>
        /// 当前活动监听绑定
        /// </summary>
        /// <param name="activityID"></param>
        /// <param name="bind"></param>
        void BindCurActivity(int activityID, bool bind)
        {
            // Looks the activity up by id at call time; when it is not found, nothing is added or
            // removed. A bind must be paired with a later unbind of the same id, or
            // RefreshStepsController is attached more than once.
            Activities.ActivityAward activity = null;
            if (activityID >= 0)
                activity = Activities.ActivityManager.GetInstance().GetActivity(activityID);
            if (activity != null)
            {
                if (bind)
                    activity.Callback += RefreshStepsController;
                else
                    activity.Callback -= RefreshStepsController;
                // Daily-sign and shopping-cart activities also get their own change events; other
                // types only get Callback.
                if (activity is global::Activities.DailySignActivity)
                {
                    if (bind)
                        (activity as global::Activities.DailySignActivity).SignChanged += OnActiveChange;
                    else
                        (activity as global::Activities.DailySignActivity).SignChanged -= OnActiveChange;
                }
                else if (activity is Activities.ShoppingCartInfo)
                {
                    if (bind)
                        (activity as Activities.ShoppingCartInfo).CartChanged += OnShoppingCartChange;
                    else
                        (activity as Activities.ShoppingCartInfo).CartChanged -= OnShoppingCartChange;
                }
            }
        }
        /// <summary>
        /// 签到修改 修改签到工具条
        /// </summary>
        void OnActiveChange()
        {
            // Passes the handler's activity cast to DailySignActivity, so a handler showing
            // another type passes null.
            if (detailController != null && ui != null)
                ui.RefreshSignState(detailController.GetCurrentActivity() as global::Activities.DailySignActivity);
        }
        /// <summary>
        /// 购物车变更
        /// </summary>
        void OnShoppingCartChange()
        {
            if (detailController != null && ui != null)
                ui.RefreshShoppingCart(detailController.GetCurrentActivity() as Activities.ShoppingCartInfo);
        }
        void ChangeSelectActivity(int id)
        {
            // Rebinding only on a change keeps one subscription per activity. The old id is
            // unbound before curSelectActivityId is overwritten.
            if (curSelectActivityId != id)
            {
                this.BindCurActivity(curSelectActivityId, false);
                this.BindCurActivity(id, true);
            }

            Activities.ActivityAward activity = null;
            if (id >= 0)
                activity = Activities.ActivityManager.GetInstance().GetActivity(id);
            // OnReset runs on every call, including a reselect of the same id.
            if (activity != null)
                activity.OnReset();
            curSelectActivityId = id;
            if (ui != null)
                ui.SetCurrentSelect(id);
            RefreshStepsController();
        }
        /// <summary>
        /// Presenter for the resign dialog. OpenResign loads the dialog and seeds the item and a
        /// day count of 1. The count buttons go through SetCount, and ConfirmResign sends the
        /// request. The view must be handed in through SetDialog before OpenResign's callback runs.
        /// </summary>
        public class ResignDialogPresenter
        {
            int itemid, day;
            UIActivityResignDlg dialog;
            global::Activities.DailySignActivity activity;
            public void SetDialog(UIActivityResignDlg v)
            {
                dialog = v;
            }
            public void ConfirmResign()
            {
                // Sends the chosen day count, cast to a byte, with the resign item id, then hides
                // the dialog without waiting for a reply.
                Gameplay.ProtocolSender.SendCommand(new LANRAREL.SignUpDelay()
                {
                    number = (byte)day,
                    signup_itemid = itemid
                });
                dialog.Show(false);
            }
            public void IncreaseCount()
            {
                SetCount(day + 1);
            }
            public void DecreaseCount()
            {
                SetCount(day - 1);
            }
            public void SetCount(int count)
            {
                // Clamps to 1..InfoId(): with InfoId 3, a count of 5 becomes 3 and 0 becomes 1.
                // The lower bound is applied last, so an InfoId of 0 still yields 1.
                if (activity.InfoId() < count)
                    count = activity.InfoId();
                if (count <= 0)
                    count = 1;
                day = count;

                // The day label and the price are redrawn after every change.
                RefreshDay();
                RefreshMoney();
            }
            public void OpenResign(global::Activities.DailySignActivity act)
            {
                global::DanceGame.DialogManager.Instance().GetUI(typeof(UIActivityResignDlg), obj =>
                {
                    // dialog here is the view passed to SetDialog, not the component handed to the
                    // callback.
                    dialog.DoModal();
                    activity = act;
                    // The item charged for resigning is the first entry of the daily-sign
                    // template's resign_item.
                    itemid = (act.Template as global::Metadata.DailySignActivityTemplate).resign_item[0];
                    day = 1;
                    RefreshMoney();
                    RefreshDay();
                });
            }
            public void RefreshMoney()
            {
                if (dialog != null)
                {
                    // Cost is the shop item's Price1 times the day count, shown beside the
                    // player's balance in the same currency. A price of 20 for 3 days gives 60.
                    ShopItem shopItem = Shop.FindItemInShop(itemid);
                    dialog.RefreshMoney(
                        shopItem.MoneyType,
                        shopItem.Price1 * day,
                        global::Gameplay.LocalPlayer.GetInstance().GetMoneyAmount(shopItem.MoneyType));
                }
            }
            public void RefreshDay()
            {
                if (dialog != null)
                {
                    dialog.RefreshDay(day);
                }
            }
        }
    }
}
