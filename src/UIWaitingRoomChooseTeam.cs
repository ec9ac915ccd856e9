/*
 * Modal dialog for picking a team. ShowDialog stores a callback and opens the dialog. The list
 * holds two text rows taken from the TeamName config, red first and then blue, and showing the
 * dialog preselects a row from the current session state. Confirm maps the selected text back to a
 * TeamData value, passes it to the callback and hides the dialog; cancel only hides it.
 */
using System;
using UnityEngine;
using Metadata;
using DanceGame;
using Gameplay;
using ListItems;



public class UIWaitingRoomChooseTeam : MBDlgBase
{
    public const string DialogName = "dialog_chooseTeam";
    private Action<TeamData> callback;
    private UIImageButton Button_confirm;
    private UIImageButton Button_cancel;
    private UIListView list_team;
    protected override void OnPostInit()
    {
        this._InitUIComponent();
        this._RegisterEvent();
    }
    
    public void ShowDialog(Action<TeamData> callback)
    {
        // The callback is kept until the next ShowDialog call replaces it, so confirm reports to
        // the most recent caller.
        this.callback = callback;
        this.DoModal();
    }
    
    private void _InitUIComponent()
    {
        MBDlgBase dlgbase = GetComponent<MBDlgBase>();
        if (dlgbase != null)
        {
            Button_confirm = dlgbase.GetDlgItem<UIImageButton>("Button_confirm");
            Button_cancel = dlgbase.GetDlgItem<UIImageButton>("Button_cancel");
            list_team = dlgbase.GetDlgItem<UIDynamicListView>("list_team");
            list_team.DefaultItemType = "item_team";
            list_team.SetPrefabType<UIStringItem>("item_team");
            TeamName teamtable = Config.Item<TeamName>();
            list_team.RemoveAll();
            list_team.AddItem(new TextItemData2(teamtable.red));
            list_team.AddItem(new TextItemData2(teamtable.blue));
        }
    }
    
    private void _RegisterEvent()
    {
        UIEventListener.Get(Button_confirm.gameObject).onClick += delegate (GameObject g)
        {
            if (callback != null && list_team.CurrentSelectedItem != null)
            {
                
                TeamName teamtable = Config.Item<TeamName>();
                // The team is found by comparing the row's displayed text with the config strings,
                // not by row index.
                string str = ((TextItemData2)list_team.CurrentSelectedItem.GetItemData()).Text;
				
				if(str == teamtable.red)
                callback(TeamData.RED);
				
				if(str == teamtable.green)
				callback(TeamData.GREEN);
        
				if(str == teamtable.blue)
				callback(TeamData.BLUE);
								
            }
            // Hiding runs whether or not a callback fired, so confirming with no selection or no
            // callback just closes the dialog.
            this.Show(false);
        };
        UIEventListener.Get(Button_cancel.gameObject).onClick += delegate (GameObject g)
        {
            this.Show(false);
        };
    }
    
    protected override void OnShowDialog()
    {
		// The session state's integer value minus one is used as a row index: a value of 1 selects
		// row 0, the red entry added first.
		list_team.CurrentSelectedItem=list_team[((int)RoomState.GetInstance().GetSessionState())-1];
    }
    
}
