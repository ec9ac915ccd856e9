/*
 * Dialog for the Line friend being visited, showing that friend's Line name, Line head image and
 * one row per game role. UpdateUI reads everything from FriendActionHelper.GetFriendVisitInfo(),
 * rebuilds the rows and asks for the Line photo if none is held. SetLineFriendHeadImage and
 * SetHeadImage take the loaded textures for the header and the rows. Closing hides the dialog and
 * asks the social controller to show its current page again, and hiding drops the held header
 * image.
 */
using UnityEngine;
using System.Collections.Generic;
using ListItems;
using ActivityControllers;

public class UILineFriendRoleListDlg : MBDlgBase
{
    private UIImageButton           _buttonClose;                                   //按钮_关闭
    private UILabel                 _labelLineFriendName;                           //标签_Line好友名字
    private UIListView              _listviewLineFriendRole;                        //Line好友角色列表
    private UITexture               _textureHeadImageBoy;                           //纹理头像图片男
    private UITexture               _textureHeadImageGirl;                          //纹理头像图片女
    /// <summary>
    /// Kept until the dialog hides, so reopening shows the default and requests the photo again.
    /// </summary>
    private Texture2D               _lineHeadImage;                                 //Line好友头像

    public UILineFriendRoleListDlg()
    {

    }

    /// <summary>
    /// 初始化UI组件
    /// </summary> 
    public void InitUIComponent()
    {
        _buttonClose = GetDlgItem<UIImageButton>("Button_cancel");        
        
        _labelLineFriendName = GetDlgItem<UILabel>("Label_lineName");
        _listviewLineFriendRole = GetDlgItem<UIListView>("list_socialCategory");
        _listviewLineFriendRole.DefaultItemType = "item_detail";
        _listviewLineFriendRole.SetPrefabType<UILineFriendRoleItem>("item_detail");

        _textureHeadImageBoy = GetDlgItem<UITexture>("Texture_headImageBoy");
        _textureHeadImageGirl = GetDlgItem<UITexture>("Texture_headImageGirl");
    }

    /// <summary>
    /// 注册事件
    /// </summary>    
    public void RegisterEvent()
    {
        GetEventHandler("Button_cancel").onClick += onButtonClose;
    }
    /// <summary>
    /// 更新UI显示
    /// </summary>
    public void UpdateUI()
    {
        //头像
        NGUITools.SetActive(_textureHeadImageGirl.gameObject, false);
        // Makes sure the default boy texture exists before it is used as the header fallback.
        if (PhotoCache.Instance.boyTexture == null)
        {
            PhotoCache.Instance.LoadDefaultBoyPhoto();
        }
        _textureHeadImageBoy.alpha = 1f;
        _textureHeadImageBoy.mainTexture = _lineHeadImage ?? PhotoCache.Instance.boyTexture;
        _textureHeadImageBoy.MarkAsChanged();

        // Asks only when no header image is held and the visit info's URL is not the empty string.
        if (_lineHeadImage == null && FriendActionHelper.GetFriendVisitInfo().HeadImageUrl != string.Empty)
        {
            PhotoCache.Instance.QueryLinePhoto(FriendActionHelper.GetFriendVisitInfo().LineId, FriendActionHelper.GetFriendVisitInfo().HeadImageUrl);
        }


        //Line好友名字
        _labelLineFriendName.text = FriendActionHelper.GetFriendVisitInfo().LineName;

        //刷新列表
        List<LineFriendRoleInfo> playerlist = FriendActionHelper.GetFriendVisitInfo().Roles;
        // Entries are rebuilt each call with HeadImage null, so every role row requests its face
        // photo again.
        _listviewLineFriendRole.RemoveAll();
        foreach (LineFriendRoleInfo item in playerlist)
        {
            _listviewLineFriendRole.AddItem(new LineFriendRoleEntry(item));
        }
    }
    /// <summary>
    /// 设置头像图片
    /// </summary>
    /// <param name="serverID"></param>
    /// <param name="roleID"></param>
    /// <param name="texture"></param>
    public void SetHeadImage(int serverID, long roleID, Texture2D texture)
    {
        // A row matches only when both RoleId and ServerId are equal; all matches are updated, and
        // a texture with no match is left as it is.
        for (int i = 0; i < _listviewLineFriendRole.Length; i++)
        {
            LineFriendRoleEntry item = _listviewLineFriendRole[i].data as LineFriendRoleEntry;
            if (item.RoleId == roleID && item.ServerId == serverID)
            {
                if (item.HeadImage != texture)
                {
                    item.HeadImage = texture;
                    item.Refresh();
                }
            }
        }
    }
    /// <summary>
    /// 设置Line好友头像图片
    /// </summary>
    /// <param name="lineId"></param>
    /// <param name="texture"></param>
    public void SetLineFriendHeadImage(string lineId, Texture2D texture)
    {
        // Ignores textures for any other Line id, e.g. a late reply for a friend visited earlier.
        if (FriendActionHelper.GetFriendVisitInfo().LineId.Equals(lineId))
        {
            if (_lineHeadImage != texture)
            {
                _lineHeadImage = texture;
                _textureHeadImageBoy.alpha = 1f;
                // A null texture falls back to the default boy texture.
                _textureHeadImageBoy.mainTexture = _lineHeadImage ?? PhotoCache.Instance.boyTexture;
                _textureHeadImageBoy.MarkAsChanged();
            }
        }
    }
    private void onButtonClose(GameObject go)
    {
        // After hiding, the social controller is asked to show its current page, and only if the
        // lookup returned one.
        Show(false);
        SocialController socialCon = UIControllerManager.GetUIController<SocialController>("UISocialController");
        if (socialCon != null)
        {
            socialCon.ShowCurrentPage();
        }
    }

    protected override void OnHideDialog()
    {
        // Drops only the reference, so the next UpdateUI starts from the default and queries
        // again.
        _lineHeadImage = null;
    }
}
