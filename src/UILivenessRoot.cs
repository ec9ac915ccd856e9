/*
 * Root for two dialogs: a daily activity list and an award claim dialog. OnPreInit fetches the
 * controller and creates both dialogs. OnPostInit wires the list prefab types, buttons and show
 * events, and registers with the controller last, after the UI is wired. The draw button moves
 * from the daily dialog to the reward dialog, whose own draw button claims awards. Showing the
 * reward dialog rebuilds its list from config and enables claiming if any award is reached and
 * unclaimed; RefreshAward recomputes this. Update refreshes countdown rows once per second.
 */
using System;
using System.Collections.Generic;
using Activities;
using ActivityControllers;
using DanceGame;
using ListItems;
using UnityEngine;

public class UILivenessRoot : MBRootBase
{
    public const String DialogNameLiveness = "dialog_dailyLiveness";
    public const String DialogNameReward = "dialog_livenessReward";

    private LivenessController _controller;

    private MBDlgBase dialog_dailyLiveness;
    private UIListView list_dailyLiveness;
    private UIImageButton Button_draw;

    private MBDlgBase dialog_livenessReward;
    private UILabel Label_liveness2;
    private UIImageButton Button_cancel;
    private UIImageButton Button_draw2;
    private UIListView list_liveness;

    /// <summary>
    /// Time of the last countdown refresh in Update.
    /// </summary>
    private float tick = 0.0f;

    private void OnDestroy()
    {
        // Detaches this root from the controller when it is destroyed.
        _controller.SetRoot(null);
    }

    protected override void OnPreInit()
    {
        _controller = UIControllerManager.GetUIController<LivenessController>("UILivenessController");
        dialog_dailyLiveness = CreateDialog<MBDlgBase>(UILivenessRoot.DialogNameLiveness).GetComponent<MBDlgBase>();
        dialog_livenessReward = CreateDialog<MBDlgBase>(UILivenessRoot.DialogNameReward).GetComponent<MBDlgBase>();
    }

    protected override void OnPostInit()
    {
        // ------ init ui ------ // 
        // dialog 1
        list_dailyLiveness = dialog_dailyLiveness.GetDlgItem<UIListView>("list_dailyLiveness");
        list_dailyLiveness.DefaultItemType = "item_dailyLiveness";
        list_dailyLiveness.SetPrefabType<UILivenessItem>(list_dailyLiveness.DefaultItemType);

        Button_draw = dialog_dailyLiveness.GetDlgItem<UIImageButton>("Button_draw");
        // The daily dialog is hidden before the reward dialog opens modally, so only one is shown.
        UIEventListener.Get(Button_draw.gameObject).onClick = delegate(GameObject g)
            {
                dialog_dailyLiveness.Show(false);
                dialog_livenessReward.DoModal();
            };

        //dialog 2
        list_liveness = dialog_livenessReward.GetDlgItem<UIListView>("list_liveness");
        list_liveness.DefaultItemType = "item_liveness";
        list_liveness.SetPrefabType<UILivenessAwardItem>(list_liveness.DefaultItemType);

        Button_draw2 = dialog_livenessReward.GetDlgItem<UIImageButton>("Button_draw");
        UIEventListener.Get(Button_draw2.gameObject).onClick = delegate(GameObject g)
            {
                OnlineSchedule.ClaimAvailableAwards();
                
            };

        Label_liveness2 = dialog_livenessReward.GetDlgItem<UILabel>("Label_liveness2");

        // events
        dialog_dailyLiveness.EventDialogShow = OnDailyLivenessShow;

        dialog_livenessReward.EventDialogShow = OnLivenessRewardShow;

        // ready to use
        _controller.SetRoot(this);
    }

    private void OnDailyLivenessShow(MBDlgBase dlg)
    {
        // populate listview     
        Refresh();
    }

    void OnLivenessRewardShow(MBDlgBase dlg)
    {
        // The button starts disabled and is enabled by the first award that is reached and
        // unclaimed. The flag check skips further tests once it is on.
        Button_draw2.isEnabled = false;
        list_liveness.RemoveAll();
        Metadata.OnlineActivityAwardConfig config = Metadata.Config.Item<Metadata.OnlineActivityAwardConfig>();
        for (int i = 0; i < config.awards.Length; i++)
        {
            // Award i sits at list position i, which IsAwardClaimed(i) in the rows and the
            // indexing in RefreshAward depend on.
            list_liveness.AddItem<AwardListEntry>(new AwardItemData(config.awards[i]));
            if (!Button_draw2.isEnabled && OnlineSchedule.GetActionCount() >= config.awards[i].needactionnum && !OnlineSchedule.IsAwardClaimed(i))
            {
                Button_draw2.isEnabled = true;
            }
        }

        Label_liveness2.text = OnlineSchedule.GetActionCount().ToString();

        // The button's child widgets are made to match its enabled state; the name array is passed
        // to the helper as well.
        UIHelper.SetChildWidgetsEnabled(Button_draw2.gameObject, Button_draw2.isEnabled, new string[] { "Background" });
    }

    public void ShowLiveness()
    {
        dialog_dailyLiveness.DoModal();
    }

    void Update()
    {
        // Runs at most once per second while the daily dialog is shown, and only countdown rows
        // are refreshed, since only their text depends on elapsed time.
        if (list_dailyLiveness != null && dialog_dailyLiveness.IsShow() && Time.time > tick + 1f)
        {
            foreach (ListItemProxy item in list_dailyLiveness)
            {
                DailyLivenessData data = (DailyLivenessData)item.GetItemData();
                if (data.Record.isCountNegative == true)
                {
                    data.Refresh();
                }
            }
            tick = Time.time;
        }
    }

    /// <summary>
    /// Rebuilds the daily list from scratch, one row per schedule entry, in the dictionary's
    /// enumeration order.
    /// </summary>
    public void Refresh()
    {
        list_dailyLiveness.RemoveAll();
        foreach (KeyValuePair<int, OnlineSchedule.ScheduleEntry> idata in OnlineSchedule.entries)
        {
            list_dailyLiveness.AddItem(new DailyLivenessData(idata.Value));
        }
    }

    /// <summary>
    /// Refreshes only the rows whose entry has the given client id. Before OnPostInit has run, it
    /// does nothing.
    /// </summary>
    public void Refresh(int client_id)
    {
        if (list_dailyLiveness != null)
        {
            foreach (ListItemProxy item in list_dailyLiveness)
            {
                DailyLivenessData data = (DailyLivenessData)item.GetItemData();
                if (data.Record.clientId == client_id)
                {
                    // refresh
                    data.Refresh();
                }
            }
        }
    }

    public void RefreshAward(int award_index)
    {
        // Indexes past the list's end are ignored, but the claim button is still recomputed below.
        if (list_liveness != null && list_liveness.Length > award_index)
        {
            AwardItemData data = (AwardItemData)list_liveness[award_index].GetItemData();
            if (data != null)
            {
                data.Refresh();
            }
        }
        // refresh
        Button_draw2.isEnabled = false;
        Metadata.OnlineActivityAwardConfig config = Metadata.Config.Item<Metadata.OnlineActivityAwardConfig>();
        // Stops at the first award that is reached and unclaimed, since one is enough to enable
        // claiming.
        for (int i = 0; i < config.awards.Length; i++)
        {
            if (OnlineSchedule.GetActionCount() >= config.awards[i].needactionnum && !OnlineSchedule.IsAwardClaimed(i))
            {
                Button_draw2.isEnabled = true;
                break;
            }
        }
        UIHelper.SetChildWidgetsEnabled(Button_draw2.gameObject, Button_draw2.isEnabled, new string[] { "Background" });

    }
}
