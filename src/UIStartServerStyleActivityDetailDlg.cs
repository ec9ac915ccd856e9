/*
 * Detail dialog for a start-server activity that lists one award row per stage. In post-init it
 * finds its controller and registers itself there; RefreshContent fills the rows from a
 * StageProgress, the arrow buttons ask the controller to jump to the stage next to the highlighted
 * row, and JumpTo selects a row by index.
 */
using UnityEngine;
using System.Collections.Generic;
using LANRAREL.Common;
using DanceGame;
using Activities;
using ActivityControllers;

public class UIStartServerStyleActivityDetailDlg : MBDlgBase
{
    private UIListView _listStages;
    private StartServerActivityController _controller;
    private UILabel _labelTitle;
    private int _lastActivityId = -1;

    protected override void OnPostInit()
    {
        _listStages = GetDlgItem<UIListView>("listDynamic_award");
        _listStages.SetPrefabType<UIStartServerStageItem>("item_award");
        _listStages.DefaultItemType = "item_award";
        GetEventHandler("Button_left").onClick = OnPrevious;
        GetEventHandler("Button_right").onClick = OnNext;
        _controller = UIControllerManager.GetUIController<StartServerActivityController>("UIStartServerActivityController");
        _controller.SetDetailDialog(this);
    }

    /// <summary>
    /// Uses the first highlighted row, so one must exist; the index passed on may be -1 or past the
    /// end, and this dialog's JumpTo ignores such values.
    /// </summary>
    void OnPrevious(GameObject go)
    {
        _controller.JumpTo(_listStages.HighlightItems[0].GetItemIndex() - 1);
    }

    void OnNext(GameObject go)
    {
        _controller.JumpTo(_listStages.HighlightItems[0].GetItemIndex() + 1);
    }

    public void RefreshContent(StageProgress activity)
    {
        Metadata.StartServerActivityTemplate template = activity.Template as Metadata.StartServerActivityTemplate;
        // Rows are cleared only when the activity changes; for the same activity, existing rows
        // are updated in place and missing ones appended. Each stage needs at least two award
        // lists: index 1 becomes the primary tab and index 0 the secondary.
        if (_lastActivityId != activity.Template.id)
            _listStages.RemoveAll();
        _lastActivityId = activity.Template.id;
        for (int i = 0; i < template.stages.Length; ++ i)
        {
            List<AwardEntry> items = activity.GetStageAwards(i);
            if (_listStages.Length > i)
            {
                ListItemProxy item = _listStages[i];
                item.SetItemData(new ActivityItemData { primaryTab = items[1], secondaryTab = items[0], label = template.stages[i].stageName });
            }
            else
                _listStages.AddItem(new ActivityItemData { primaryTab = items[1], secondaryTab = items[0], label = template.stages[i].stageName });
        }
    }

    public void JumpTo(int index)
    {
        if (index >= 0 && index < _listStages.Length)
        {
            _listStages.SetSelectItemDelay(2, _listStages[index]);
        }
    }

    void Clear()
    {
    }
}
