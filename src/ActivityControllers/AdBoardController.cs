/*
 * Builds and shows the activity ad board. StartRoutine is a coroutine that waits until
 * SetReady(true) opens the gate, then calls ShowAds(true). That call rebuilds the entries from the
 * ActivityAds config and requests the board dialog. OnUIDone then shows the board, or in a
 * PlayRoom marks the cycle skipped. The routine ends once the board has been shown and closed,
 * when the cycle is skipped, or at once when there is nothing to show. Clicking an entry opens
 * recharge or the activity center at its target.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

namespace ActivityControllers
{
    public class AdBoardController : global::ListItems.ControllerBase
    {
        /// <summary>
        /// One ad row. targetActivityId -1 marks a recharge ad; any other value is the id of the
        /// activity to open.
        /// </summary>
        public class AdBoardEntry : global::DanceGame.ListItemData
        {
            public string title;
            public string iconPath;
            public int targetActivityId;
        }

        /// <summary>
        /// 外围等待事件事件
        /// </summary>
        private bool OutWaitingDone = false;

        /// <summary>
        /// 当前是否显示
        /// </summary>
        bool is_show;

        /// <summary>
        /// The board was loaded in a PlayRoom and will not be shown this cycle.
        /// </summary>
        bool is_skipped;

        /// <summary>
        /// 要同时显示紧急活动
        /// 当活动全部关闭后一并显示
        /// </summary>
        bool is_show_en;

        /// <summary>
        /// 当前资源
        /// </summary>
        public List<AdBoardEntry> entries = new List<AdBoardEntry>();

        /// <summary>
        /// ui界面
        /// </summary>
        private UIActivityAdBoardRoot ui;
        

        /// <summary>
        /// Starts with the gate closed, so StartRoutine waits until something calls SetReady(true).
        /// </summary>
        public AdBoardController(string g) : base(g)
		{
            SetReady(false);
        }

        public void SetBoardRoot(UIActivityAdBoardRoot v)
        {
            ui = v;
        }

        public IEnumerator StartRoutine()
        {
            // Once is_show has been set by a shown board, later calls return at once.
            if(is_show)
                yield break;

            while (!IsReady())
                yield return null;

            if (ShowAds(true))
            {
                // Waits until OnUIDone has shown the board and the board then reports it is
                // hidden, or until OnUIDone marks the cycle skipped.
                while (!is_skipped && (!is_show || ui.IsShow()))
                    yield return null;
            }
            else
            {
                yield break;
            }
        }
        /// <summary>
        /// 外加控制
        /// </summary>
        /// <returns></returns>
        public bool ShowAds(bool show)
        {
            // 显示操作
            if (show)
            {
                // A second show is refused and returns false, which ends StartRoutine.
                if (is_show)
                    return false;

                ComputeAdBoardTemplate();
                // 没有内容可显示
                if (!(entries.Count > 0))
                {
                    // With no entries the gate closes again, so a later StartRoutine waits for
                    // another SetReady(true).
                    SetReady(false);
                    return false;
                }
                // is_show_en lets OnUIDone show the board; a hide issued before the callback
                // clears it.
                is_show_en = true;
                is_skipped = false;

                // Input stays disabled until OnUIDone.
                DanceGame.DialogManager.Instance().SetInputMode(global::DanceGame.DialogManager.InputMode.Disabled);
                DanceGame.DialogManager.Instance().GetUI(typeof(UIActivityAdBoardRoot), OnUIDone);
            }
            else// 隐藏操作
            {
                if (ui != null)
                {
                    is_show_en = false;
                    ui.ShowAds(false);
                }
            }
            // Returns true after starting a show and false after a hide.
            return show;
        }
        /// <summary>
        /// 定向处理
        /// </summary>
        /// <param name="select"></param>
        public void OnEntryClicked(AdBoardEntry select)
        {
            if (select == null)
                return;
            // 充值
            if (select.targetActivityId == -1)
            {
                // -1 opens the recharge controller, if one is registered.
                global::ListItems.RechargeController recharge = UIControllerManager.GetUIController<global::ListItems.RechargeController>("UIRechargeController");
                if (recharge != null)
                    recharge.Name();
            }
            else
            {
                ActivityMainController activityController = UIControllerManager.GetUIController<ActivityMainController>("UIActivityMainController");
                // 显示该活动
                activityController.OpenAndSelect(select.targetActivityId);
            }

            // Hides the board, clearing is_show_en when the UI is set.
            ShowAds(false);
            ShowAds(true);
        }
        void ComputeAdBoardTemplate()
        {
            entries.Clear();
            var adTemplate = Metadata.Config.Item<global::Metadata.ActivityAds>();
            if (adTemplate != null && adTemplate.ads != null)
            {
                foreach (var item in adTemplate.ads)
                {
                    // show_condition 2 requires the activity named by condition_param to exist and
                    // be inside its time window. A param of 7, with activity 7 outside its window,
                    // drops the ad.
                    if (item.show_condition == 2 && (global::Activities.ActivityManager.GetInstance().GetActivity(item.condition_param) == null || !global::Activities.ActivityManager.GetInstance().GetActivity(item.condition_param).IsInTimeWindow()))
                    {
                        continue;
                    }
                    // 充值
                    if (item.show_condition == 1 && global::Gameplay.LocalPlayer.GetInstance().IsFirstCashAdded())
                    {
                        // show_condition 1 is the recharge ad and is dropped once IsFirstCashAdded
                        // is true. Ads with any other condition are always added.
                        continue;
                    }
                    // Recharge ads get target -1, which OnEntryClicked reads as recharge.
                    entries.Add(new AdBoardEntry()
                    {
                        title = item.name,
                        iconPath = item.iconPath,
                        targetActivityId = item.show_condition == 1 ? -1 : item.condition_param,
                    });
                }
            }
        }

        void OnUIDone(Component obj)
        {
            // Input comes back only when no player guide is running.
            if (!global::Gameplay.PlayerGuideManager.Instance().IsGuideRunning())
                DanceGame.DialogManager.Instance().SetInputMode(global::DanceGame.DialogManager.InputMode.Enabled);

            // In a PlayRoom the board is not shown; readiness is set and the cycle is marked skipped.
            if (global::Gameplay.WorldBase.Current().WorldType() == Metadata.WorldType.PlayRoom)
            {// 玩家在凡间 
                // In a PlayRoom the gate opens again, and is_skipped ends the waiting
                // StartRoutine.
                SetReady(true);
                is_skipped = true;
            }
            else
            {// 没玩在凡间 
                if (is_show_en)
                {
                    // The gate closes while the board is shown, and is_show lets StartRoutine wait
                    // on ui.IsShow().
                    ui.ShowAds(true);
                    SetReady(false);

                    is_show = true;
                }
            }
        }
        public bool IsReady()
        {
            return OutWaitingDone;
        }
        public void SetReady(bool v)
        {
            OutWaitingDone = v;
        }
    }
}
