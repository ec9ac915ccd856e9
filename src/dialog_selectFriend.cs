/*
 * Modal picker that lists the player's friends by name and passes the chosen name to a callback.
 * Show stores the callback and opens the dialog. OnShowDialog rebuilds the list and highlights the
 * first friend, and confirm sends the first highlighted item's text and closes.
 */
using System;
using UnityEngine;
using ListItems;

public class dialog_selectFriend : MBDlgBase
{
    public const string DialogName = "dialog_selectFriend";

    private System.Action<string> callback;

    #region 界面组件
    private UIImageButton Button_cancel;            //取消
    private UIImageButton Button_confirm;           //确定
    private UIListView list_info;                   //列表容器
    #endregion

    //初始化
    protected override void OnPostInit()
    {
        _InitUIComponent();
        _RegisterEvent();
    }

    public void Show(System.Action<string> callback)
    {
        this.callback = callback;
        DoModal();
    }

	#region 私有辅助方法
	private void _InitUIComponent()
    {
        Button_cancel = this.GetDlgItem<UIImageButton>("Button_cancel");
        Button_confirm = this.GetDlgItem<UIImageButton>("Button_confirm");
        list_info = this.GetDlgItem<UIListView>("list_info");

        list_info.DefaultItemType = "item_info";
        list_info.SetPrefabType<UIStringItem>("item_info");
    }

    private void _RegisterEvent()
    {
        UIEventListener.Get(this.Button_cancel.gameObject).onClick += new UIEventListener.ClickHandler(delegate(UnityEngine.GameObject g) { Show(false); });
        UIEventListener.Get(this.Button_confirm.gameObject).onClick += new UIEventListener.ClickHandler(delegate(UnityEngine.GameObject g) 
        {
            // With no highlighted item, confirm does nothing and the dialog stays open; cancel
            // closes without calling back.
            if (list_info.HighlightItems.Length > 0)
            {
                this.callback(((TextItemData2)list_info.HighlightItems[0].GetItemData()).Text);
                Show(false);
            }
        });
    }
    #endregion
    
    #region Override
    protected override void OnShowDialog()
    {
        list_info.RemoveAll();
        foreach (var i in FriendActionHelper.GetFriendList())
        {
            list_info.AddItem(new TextItemData2(i.Name));
        }

        //设置选择状态为选择第一个
        if (list_info.Length > 0)
        {
            // Highlighting the first entry lets confirm work at once; an empty friend list leaves
            // nothing highlighted.
            list_info.AddHighLightItem(list_info[0]);
            list_info.OnControlOver();
        }
    }
    #endregion
}
