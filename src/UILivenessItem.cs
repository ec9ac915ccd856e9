/*
 * Draws one daily activity row: name, progress, points reward, and a pair of
 * completed/not-completed markers. Countdown entries (isCountNegative) show remaining seconds
 * through the config's left_time format. Other entries show "count/maxCount".
 */
using System;
using Activities;
using DanceGame;
using ListItems;
using UnityEngine;

public class UILivenessItem: UIListItemBase
{
    private UILabel Label_1;             
    private UILabel Label_2;
    private UILabel Label_3;
    private UILabel cantGet;
    private UILabel haveGot;

    private void Awake()
    {
        Label_1 = transform.Find("Label_1").GetComponent<UILabel>();
        Label_2 = transform.Find("Label_2").GetComponent<UILabel>();
        Label_3 = transform.Find("Label_3").GetComponent<UILabel>();        
        cantGet = transform.Find("can'tGet").GetComponent<UILabel>();
        haveGot = transform.Find("haveGot").GetComponent<UILabel>();
    }

    protected override void OnUpdateItem(ListItemData d)
    {
        DailyLivenessData data = d as DailyLivenessData;
        if (data != null)
        {
            Label_1.text = data.Record.name.ToString();
            if (data.Record.isCountNegative)
            {
                // Remaining time is maxCount minus elapsed seconds, or 0 once completed, and never
                // below 0. Example: maxCount 600 with 450 elapsed shows 150; with 700 elapsed it
                // shows 0.
                Label_2.text = string.Format(Metadata.Config.Item<Metadata.OnlineActivityAwardConfig>().left_time, Math.Max(0, data.Record.isCompleted ? 0 : data.Record.maxCount - OnlineSchedule.GetElapsedSeconds()));
            }
            else
            {
                Label_2.text = data.Record.count + "/" + data.Record.maxCount;
            }
            Label_3.text = "+" + data.Record.activityPoints;
            // The two markers are opposites, so exactly one is visible.
            NGUITools.SetActive(cantGet.gameObject, !data.Record.isCompleted);
            NGUITools.SetActive(haveGot.gameObject, data.Record.isCompleted); 
        }
    }
}
