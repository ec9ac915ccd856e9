/*
 * Dialog listing one page of Line friends with previous/next paging and a close button. UpdateUI
 * rebuilds the rows from FriendActionHelper's friend list after destroying the old head textures,
 * then shows each paging button according to the current page and HasNextPage. Paging clicks and
 * UpdateCurrentPage disable both button backgrounds and ask the platform API for a page with a
 * size argument of 10; SetButtonEnable turns them back on. SetHeadImage and SetRecallState route
 * later results to rows matched by lineId. InitUIComponent must run first, since every other
 * method uses the widgets it finds.
 */
using UnityEngine;
using System.Collections.Generic;
using ListItems;
using ActivityControllers;
using Gameplay;
using App.Layout;
using System;

public class UILineFriendListDlg : MBDlgBase
{
    private UIImageButton                   _buttonClose;                           //按钮_关闭
    private UIImageButton                   _buttonPrePage;                         //按钮_上一页
    private UIImageButton                   _buttonNextPage;                        //按钮_下一页
    private UILabel                         _labelRoleName;                         //标签_角色名字
    private UIListView                      _listviewLineFriend;                    //Line好友列表

    public UILineFriendListDlg()
    {

    }

    /// <summary>
    /// 初始化UI组件
    /// </summary>
    public void InitUIComponent()
    {
        _buttonClose = GetDlgItem<UIImageButton>("Button_cancel");
        _buttonPrePage = GetDlgItem<UIImageButton>("Button_up");
        _buttonNextPage = GetDlgItem<UIImageButton>("Button_down");
        _labelRoleName = GetDlgItem<UILabel>("Label_playerName");

        _listviewLineFriend = GetDlgItem<UIListView>("list_socialCategory");
        // Rows of type item_detail are built from the UILineFriendItem prefab, which the cast in
        // SetRecallState relies on.
        _listviewLineFriend.DefaultItemType = "item_detail";
        _listviewLineFriend.SetPrefabType<UILineFriendItem>("item_detail");

        //搜索
        UIImageButton buttonSearch = GetDlgItem<UIImageButton>("Button_search");
        // The search button and input are hidden, so this dialog offers no search.
        NGUITools.SetActive(buttonSearch.gameObject, false);
        UIInput inputSearch = GetDlgItem<UIInput>("Input_searchPlayers");
        NGUITools.SetActive(inputSearch.gameObject, false);
    }
    /// <summary>
    /// 注册事件
    /// </summary>
    public void RegisterEvent()
    {
        // Uses the same item names that InitUIComponent looks up.
        GetEventHandler("Button_cancel").onClick += onButtonClose;
        GetEventHandler("Button_up").onClick += onButtonPrePage;
        GetEventHandler("Button_down").onClick += onButtonNextPage;
    }
    /// <summary>
    /// 更新UI显示
    /// </summary>
    public void UpdateUI()
    {        
        //角色名字
        _labelRoleName.text = LocalPlayer.GetInstance().DisplayName();

        //刷新列表
        List<LineFriendInfo2> buddylist = FriendActionHelper.GetLineFriendList();
        // Old textures are destroyed while the rows still exist; after RemoveAll they could no
        // longer be reached through this list.
        DestroyImages();
        _listviewLineFriend.RemoveAll();
        foreach (LineFriendInfo2 item in buddylist)
        {
            // Each new row's data starts here, and the row requests its own photo when it is
            // displayed.
            _listviewLineFriend.AddItem(new UILineFriendItemData(item));
        }

        // Pages start at 1, so the previous button appears only from page 2.
        if (FriendActionHelper.GetCurrentPage() <= 1)
        {
            NGUITools.SetActive(_buttonPrePage.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(_buttonPrePage.gameObject, true);
        }

        if (FriendActionHelper.HasNextPage())
        {
            NGUITools.SetActive(_buttonNextPage.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(_buttonNextPage.gameObject, false);
        }
    }
    /// <summary>
    /// 设置Line好友头像图片
    /// </summary>
    /// <param name="lineId"></param>
    /// <param name="texture"></param>
    public void SetHeadImage(string lineId, Texture2D texture)
    {
        bool bSetSuccess = false;
        // The loop does not stop at the first match, so every row with this lineId gets the
        // texture.
        for (int i = 0; i < _listviewLineFriend.Length; i++)
        {
            // Assumes every row holds UILineFriendItemData, because item.lineId is read without a
            // null check.
            UILineFriendItemData item = _listviewLineFriend[i].data as UILineFriendItemData;
            if (item.lineId.Equals(lineId))
            {
                // Skipping an identical texture avoids a needless row refresh.
                if (item.headImage != texture)
                {
                    item.headImage = texture;
                    item.Refresh();
                }
                bSetSuccess = true;
            }
        }

        // A texture no row takes, for example one arriving after the page changed, is destroyed
        // here; a matched texture is owned by the row data and freed in DestroyImages.
        if (!bSetSuccess)
        {
            UnityEngine.Object.Destroy(texture);
        }
    }
    /// <summary>
    /// 刷新召回按钮状态
    /// </summary>
    /// <param name="lineId"></param>
    /// <param name="enableState"></param>
    public void SetRecallState(string lineId, bool enableState)
    {
        // Stops at the first row with this lineId, unlike SetHeadImage.
        for (int i = 0; i < _listviewLineFriend.Length; i++)
        {
            UILineFriendItemData item = _listviewLineFriend[i].data as UILineFriendItemData;
            if (item.lineId.Equals(lineId))
            {
                UILineFriendItem lineFriendItem = _listviewLineFriend[i].listItem as UILineFriendItem;
                lineFriendItem.SetRecallState(enableState);
                break;
            }
        }
    }
    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    /// <param name="go"></param>
    private void onButtonClose(GameObject go)
    {
        // Hiding leaves the rows and their textures in place.
        Show(false);
    }
    /// <summary>
    /// 销毁图片对象
    /// </summary>
    private void DestroyImages()
    {
        for (int i = 0; i < _listviewLineFriend.Length; i++)
        {
            UILineFriendItemData item = _listviewLineFriend[i].data as UILineFriendItemData;
            if (item != null)
            {
                // Clearing the reference stops rows from keeping a destroyed texture.
                UnityEngine.Object.Destroy(item.headImage);
                item.headImage = null;
            }
        }

        // Both calls are costly, and they run on every list rebuild and every UpdateCurrentPage.
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }
    /// <summary>
    /// 显示当前页
    /// </summary>
    public void ShowCurrentPage()
    {
        Show(true);
    }
    /// <summary>
    /// 刷新为当前页
    /// </summary>
    public void UpdateCurrentPage()
    {
        DebugLog.Info("UpdateCurrentPage");
        //禁用按钮
        UIHelper.SetBackgroundActive(_buttonPrePage.gameObject, false);
        UIHelper.SetBackgroundActive(_buttonNextPage.gameObject, false);

        DestroyImages();

        // The current page's rows keep their data but lose their textures until new ones arrive.
        ApiManager.PlatformApi.FetchPlatformFriendList(FriendActionHelper.GetCurrentPage(), 10);
    }
    /// <summary>
    /// 点击上一页按钮
    /// </summary>
    /// <param name="go"></param>
    private void onButtonPrePage(GameObject go)
    {       
        DebugLog.Info("onButtonPrePage");

        //禁用按钮
        UIHelper.SetBackgroundActive(_buttonPrePage.gameObject, false);
        UIHelper.SetBackgroundActive(_buttonNextPage.gameObject, false);

        int curPage = FriendActionHelper.GetCurrentPage();
        // Page 1 has no previous page, so no request is made.
        if (curPage > 1)
        { 
            // Logs elapsed milliseconds since the parsed epoch date as a timing marker; it uses
            // local DateTime.Now.
            DebugLog.Info("UILineFriendListDlg：onButtonPrePage---start FetchPlatformFriendList time:{0}", ((DateTime.Now - DateTime.Parse("1970-1-1")).TotalMilliseconds).ToString());

            ApiManager.PlatformApi.FetchPlatformFriendList(curPage - 1, 10);			
        }
    }
    /// <summary>
    /// 点击下一页按钮
    /// </summary>
    /// <param name="go"></param>
    private void onButtonNextPage(GameObject go)
    {
        DebugLog.Info("onButtonNextPage");

        //禁用按钮
        UIHelper.SetBackgroundActive(_buttonPrePage.gameObject, false);
        UIHelper.SetBackgroundActive(_buttonNextPage.gameObject, false);

        if (FriendActionHelper.HasNextPage())
        {        
            DebugLog.Info("UILineFriendListDlg：onButtonNextPage---start FetchPlatformFriendList time:{0}", ((DateTime.Now - DateTime.Parse("1970-1-1")).TotalMilliseconds).ToString());

            // Requests the page after the current one.
            ApiManager.PlatformApi.FetchPlatformFriendList(FriendActionHelper.GetCurrentPage() + 1, 10);
        }
    }
    /// <summary>
    /// 设置按钮可用
    /// </summary>
    public void SetButtonEnable()
    {
        // Restores both button backgrounds turned off by paging and UpdateCurrentPage.
        UIHelper.SetBackgroundActive(_buttonPrePage.gameObject, true);
        UIHelper.SetBackgroundActive(_buttonNextPage.gameObject, true);
    }

    /// <summary>
    /// Nothing is released on hide; the textures are destroyed at the next rebuild.
    /// </summary>
    protected override void OnHideDialog()
    {
        
    }
}
