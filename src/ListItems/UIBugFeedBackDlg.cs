/*
 * Shows a feedback form with a list of issue categories read from LogIssueConfig, two time
 * checkboxes and a free-text field, and sends them through LogUploader. Each UIIssueListItem draws
 * one IssueData. Clicking an item's checkbox clears the Selected flag on the other items, so the
 * list acts as a single choice. OnPostInit fills the list once, OnShowDialog restores the default
 * selection and clears the inputs on each opening, and OnSend reads the selected item's
 * IssueIndex.
 */
using UnityEngine;
using App.Layout;
using DanceGame;
using ListItems;
using Metadata;


namespace ListItems{
	internal class IssueData : DanceGame.ListItemData {
		public string IssueText;
		public int IssueIndex;
	}
}


internal class UIIssueListItem : UIListItemBase
{
	UILabel _label;
	UICheckbox _check;
	
	/// <summary>
	/// Looks the controls up only on first use. A non-null label marks the item as already wired,
	/// so the click handler is attached once.
	/// </summary>
	private void _FindCtrl()
	{
		if (_label == null)
		{
			_label = transform.Find("Label").GetComponent<UILabel>();
			_check = transform.Find("checkbox").GetComponent<UICheckbox>();
			UIEventListener.Get(_check.gameObject).onClick = OnClickCheck;
		}
	}
	
	/// <summary>
	/// Deselects and redraws every selected item in the parent list, then selects and redraws this
	/// one, leaving it as the only selected item.
	/// </summary>
	void OnClickCheck(GameObject go)
	{
		for (int i = 0; i < Parent.Length; ++i)
		{
			if (Parent[i].Selected)
			{
				Parent[i].Selected= false;
				Parent[i].Refresh();
			}
		}
		Proxy.Selected = true;
		Proxy.Refresh();
	}
	
	protected override void OnUpdateItem(ListItemData data)
	{
		_FindCtrl();
		IssueData item = data as IssueData;
		if (item != null)
		{
			_label.text = item.IssueText;
			// The checkbox mirrors the proxy's Selected flag, so redraws after OnClickCheck keep
			// the checkbox and the selection in step.
			if (Proxy.Selected)
			{
				_check.isChecked = true;
			}
			else
			{
				_check.Reset();
			}
		}
	}
}


public class UIBugFeedBackDlg : MBDlgBase 
{
    private UICheckbox _checkLastTime;
    private UICheckbox _checkNow;
    private UIInput inputDesc;
    private UIListView listIssues;

    protected override void OnPostInit()
    {
        inputDesc = GetDlgItem<UIInput>("Input");
        listIssues = GetDlgItem<UIListView>("list_bugCategory");
        _checkLastTime = GetDlgItem<UICheckbox>("Checkbox_lastTime");
        _checkNow = GetDlgItem<UICheckbox>("Checkbox_now");
        GetEventHandler("Button_send").onClick = OnSend;
        GetEventHandler("Button_back").onClick = delegate(GameObject go) { Show(false); };
        
        listIssues.SetPrefabType<UIIssueListItem>("item_role");
        listIssues.DefaultItemType = "item_role";
        
        LogIssueConfig config = Config.Item<LogIssueConfig>();
        // Entries from index 1 upward are added first with their own index. Entry 0 is appended
        // last with IssueIndex left at its default 0 and becomes the initial selection. Example:
        // three issues give the list order 1, 2, 0.
        for ( int i = 1; i<config.issues.Length; ++i)
        {
              
            listIssues.AddItem(new IssueData(){IssueText = config.issues[i],IssueIndex=i});
        }
        
        if (config.issues.Length > 0)
        {
            listIssues.AddItem(new IssueData(){IssueText = config.issues[0]}).Selected = true;
        }
    }

    void OnSend(GameObject go)
    {
        // At least one time box must be checked before anything is sent.
        if (!_checkLastTime.isChecked && !_checkNow.isChecked)
        {
            SysMessageController.Popup(Config.Item<FeedbackString>().feedback_selectTime);
        } 
        else
        {
            // Stays -1 if no item is selected; if several are selected, the last one in list order
            // wins.
            int issueIdx = -1;
            for ( int i = 0 ; i < listIssues.Length ; i ++)
            {
                if( listIssues[i].Selected){
                  issueIdx =  (listIssues[i].Data as IssueData).IssueIndex;	
                }
            }	
            // Only the last-time box is passed on, so a report with just the now box checked is
            // sent with false.
            bool lastTime = _checkLastTime.isChecked;

            LogUploader.SendIssueReport(issueIdx,inputDesc.text,lastTime);


            Show(false);
        }
    }

    protected override void OnShowDialog()
    {
        for (int i = 0; i < listIssues.Length; ++i)
        {
            // The last list item is config entry 0, so each opening returns to the same default
            // category.
            if (i == listIssues.Length - 1)
            {
                listIssues[i].Selected = true;
            }
            else
            {
                listIssues[i].Selected = false;
            }
            listIssues[i].Refresh();
        }
        _checkNow.Reset();
        _checkLastTime.Reset();
        inputDesc.text = string.Empty;
    }

}
