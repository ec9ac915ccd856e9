/*
 * Renders one game role of a Line friend in the role list, with role name, server name, a portrait
 * and an interact button that forwards the role to the social controller. Widgets and the click
 * handler are set up once, on the first update. Without a stored portrait the row shows a default
 * chosen by gender and asks PhotoCache for the role's face photo, which
 * UILineFriendRoleListDlg.SetHeadImage later stores into the entry before refreshing the row.
 */
using UnityEngine;
using ListItems;
using DanceGame;
using ActivityControllers;

class UILineFriendRoleItem : UIListItemBase
{
    private LineFriendRoleEntry item;

    private UIImageButton                   _buttonInteractive;                     //按钮_互动
    private UILabel                         _labelRoleName;                         //标签_角色名字
    private UILabel                         _labelServerName;                       //标签_服务器名
    private UITexture                       _textureHeadImageBoy;                   //纹理头像图片男
    private UITexture                       _textureHeadImageGirl;                  //纹理头像图片女

    private bool                            isfirst                         = true;

    public UILineFriendRoleItem()
    {

    }

    /// <summary>
    /// 初始化UI组件
    /// </summary> 
    private void InitUIComponent()
    {
        Transform tb = transform.Find("button_interactive");
        if (tb != null)
        {
            _buttonInteractive = tb.GetComponent<UIImageButton>();
        }

        tb = transform.Find("Label_playerName");
        if( tb != null )
        {
            _labelRoleName = tb.GetComponent<UILabel>();
        }

        tb = transform.Find("Label_server");
        if( tb != null )
        {
            _labelServerName = tb.GetComponent<UILabel>();
        }

        _textureHeadImageBoy = transform.GetChildComponent<UITexture>("Texture_headImageBoy");
        _textureHeadImageGirl = transform.GetChildComponent<UITexture>("Texture_headImageGirl");
    }

    /// <summary>
    /// 注册事件
    /// </summary>    
    private void RegisterEvent()
    {
        UIEventListener.Get(_buttonInteractive.gameObject).onClick += onClickInteractive;
    }
    /// <summary>
    /// 点击好友互动按钮
    /// </summary>
    /// <param name="go"></param>
    private void onClickInteractive(GameObject go)
    {
        // Reads the entry when clicked and passes id, name and the sbyte gender cast to
        // Metadata.Gender.
        UIControllerManager.GetUIController<SocialController>("UISocialController").ForwardSocialEvent(item.RoleId, (Metadata.Gender)item.Gender, item.RoleName);
    }

    protected override void OnUpdateItem(ListItemData data)
    {
        item = data as LineFriendRoleEntry;

        if (isfirst)
        {
            InitUIComponent();
            RegisterEvent();
            isfirst = false;
        }

        if (item != null)
        {
            // Reloads both defaults if either one is missing, because either may be chosen below.
            if (PhotoCache.Instance.boyPhotoTexture == null || PhotoCache.Instance.girlTexture == null)
            {
                PhotoCache.Instance.LoadDefaultPhotos();
            }

            //角色名字
            _labelRoleName.text = item.RoleName;
            //服务器名
            _labelServerName.text = item.ServerName;
            //头像
            NGUITools.SetActive(_textureHeadImageGirl.gameObject, false);
            _textureHeadImageBoy.alpha = 1f;
            // Gender 0 picks the boy default and any other value the girl default, e.g. Gender 1
            // shows the girl texture.
            _textureHeadImageBoy.mainTexture = item.HeadImage ?? (item.Gender == 0 ? PhotoCache.Instance.boyPhotoTexture : 
                                                                                     PhotoCache.Instance.girlTexture);
            _textureHeadImageBoy.MarkAsChanged();

            if (item.HeadImage == null)
            {
                // Repeated on every update until a portrait has been stored for this entry.
                PhotoCache.Instance.QueryFacePhoto(item.ServerId, item.RoleId, true, false);
            }
        }

    }
}
