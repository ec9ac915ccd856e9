/*
 * Renders one row of the Line friend list, showing the friend's name, an online-time notice, a
 * head image and an invite or recall button on each data update, and it sends clicks to
 * FriendActionHelper. Child widgets are looked up and click handlers registered once, on the first
 * update, behind a flag. The head image comes from the row data or the default boy texture, and a
 * row without one asks PhotoCache for the Line photo. The owning dialog can toggle the recall
 * button later through SetRecallState.
 */
using UnityEngine;
using ListItems;
using DanceGame;
using ActivityControllers;
using App.Layout;

class UILineFriendItem : UIListItemBase
{
    /// <summary>
    /// Data of the row currently shown; replaced on every OnUpdateItem, and null when the data is
    /// not a UILineFriendItemData.
    /// </summary>
    private UILineFriendItemData            item;

    private UIImageButton                   _buttonInvite;                          //按钮_邀请
    private UIImageButton                   _buttonRecall;                          //按钮_召回
	private UILabel                         _labelName;                             //标签_名字
    private UILabel                         _labelOnlineTime;                       //标签_上线时间
    private UILabel                         _labelOnlineTimeTitle;                  //标签_上线时间标题
    private UITexture                       _textureHeadImageBoy;                   //纹理头像图片男
    private UITexture                       _textureHeadImageGirl;                  //纹理头像图片女
    private GameObject                      _spriteFriend;                          //精灵_游戏中好友
    private UILabel                         _labelFriend;                           //标签_平台好友
    private UILabel                         _labelUnit;                             //标签_单位

    /// <summary>
    /// Cleared after the first OnUpdateItem so widget lookup and handler registration run once;
    /// registering again would add the click handlers a second time.
    /// </summary>
    private bool                            isfirst                         = true;

    public UILineFriendItem()
    {

    }
    /// <summary>
    /// 初始化UI组件
    /// </summary>
    private void InitUIComponent()
    {
        // A missing child leaves its field null, but RegisterEvent and OnUpdateItem use these
        // fields without checks, so the prefab must contain every child looked up here.
        Transform tb = transform.Find("button_invite");
        if (tb != null)
        {
            _buttonInvite = tb.GetComponent<UIImageButton>();
        }

        // Find matches the name exactly, including the trailing space.
        tb = transform.Find("button_recall ");
        if (tb != null)
        {
            _buttonRecall = tb.GetComponent<UIImageButton>();
        }

		tb = transform.Find("Label_name");
		if( tb != null )
		{
			_labelName = tb.GetComponent<UILabel>();
		}

        tb = transform.Find("Label_number");
		if( tb != null )
		{
			_labelOnlineTime = tb.GetComponent<UILabel>();
		}

        tb = transform.Find("Label_1");
        if (tb != null)
        {
            _labelOnlineTimeTitle = tb.GetComponent<UILabel>();
        }

		tb = transform.Find("Label_friend");
		if( tb != null )
		{
			_labelFriend = tb.GetComponent<UILabel>();
		}

		tb = transform.Find("Label_unit");
		if( tb != null )
		{
			_labelUnit = tb.GetComponent<UILabel>();
		}

		_textureHeadImageBoy = transform.GetChildComponent<UITexture>("Texture_headImageBoy");
		_textureHeadImageGirl = transform.GetChildComponent<UITexture>("Texture_headImageGirl");

		// Not null-guarded like the lookups above, so Sprite_friend must exist in the prefab.
		_spriteFriend = transform.Find("Sprite_friend").gameObject;
    }

    /// <summary>
    /// 注册事件
    /// </summary>
    private void RegisterEvent()
    {
        // Handlers read the item field when clicked, so they act on whatever data the row received
        // last.
        UIEventListener.Get(_buttonInvite.gameObject).onClick += onClickInvite;
        UIEventListener.Get(_buttonRecall.gameObject).onClick += onClickRecall;
        UIEventListener.Get(gameObject).onClick += onClickItem;        
    }
    /// <summary>
    /// 点击邀请按钮
    /// </summary>
    /// <param name="go"></param>
    private void onClickInvite(GameObject go)
    {
        DebugLog.Info("onClickInvite");

        FriendActionHelper.SendLinePlayerInviteJoinGame(item.lineId);
		DebugLog.Info("onClickInvite:lineId = {0}", item.lineId);
    }
    /// <summary>
    /// 点击召回按钮
    /// </summary>
    /// <param name="go"></param>
    private void onClickRecall(GameObject go)
    {
        DebugLog.Info("onClickRecall");

		FriendActionHelper.SendRecallLinePlayerMsg(item.lineId);
		DebugLog.Info("onClickRecall:lineId = {0}", item.lineId);
    }
    /// <summary>
    /// 点击Item
    /// </summary>
    /// <param name="go"></param>
    private void onClickItem(GameObject go)
    {
        DebugLog.Info("onClickItem");

        // The role list is only opened when bOnline is true: it requests that friend's roles by
        // lineId and then shows the role list dialog.
        if (item.bOnline)
        {
            //显示link好友角色列表
            FriendActionHelper.SendLinePlayerRoleListReq(item.lineId);
            FriendActionHelper.ShowLineFriendRoleList();
        }
    }

    protected override void OnUpdateItem(ListItemData data)
    {
        DebugLog.Info("UILineFriendItem:OnUpdateItem()");

        // The as-cast gives null for other data types; the one-time setup still runs, but nothing
        // is drawn.
        item = data as UILineFriendItemData;
        if (isfirst)
        {
            InitUIComponent();
            RegisterEvent();
            isfirst = false;
        }

        if (item != null)
        {
            // Loads the default boy texture before it is used as the fallback head image below.
            if (PhotoCache.Instance.boyTexture == null)
            {
                PhotoCache.Instance.LoadDefaultBoyPhoto();
            }

            //名字
            if (item.roleName.Length > 10)
            {
                // Names longer than 10 UTF-16 units get "..." appended. The mask test is true for
                // every surrogate (0xD800–0xDFFF) and for some other values such as 0xF900, and in
                // that case 11 units are kept so a pair starting at index 9 is not split. Reaching
                // here means the length is at least 11, so Substring(0, 11) stays in range.
                if ((item.roleName[9] & 0xD800) == 0xD800)
                {
                    _labelName.text = item.roleName.Substring(0, 11) + "...";
                }
                else
                {
                    _labelName.text = item.roleName.Substring(0, 10) + "...";
                }
            }
            else
            {
                _labelName.text = item.roleName;
            }

            // Decides below whether the recall button can appear.
            bool bOfflineTwoDay = false;

            DebugLog.Info("Game.Instance.CurrentTimeServer  = {0},item.onlineTime = {1}", Game.Instance.CurrentTimeServer, item.onlineTime);

            //在线时间
            if (item.bOnline && item.IsFriend && (Game.Instance.CurrentTimeServer - item.onlineTime) > 48 * 3600)
            {
                // Reached only when bOnline and IsFriend are true and CurrentTimeServer exceeds
                // onlineTime by more than 48*3600 = 172800, which is two days if both are seconds.
                bOfflineTwoDay = true;

                NGUITools.SetActive(_labelOnlineTime.gameObject, true);
                NGUITools.SetActive(_labelOnlineTimeTitle.gameObject, true);
                NGUITools.SetActive(_labelUnit.gameObject, false);

                // Shows a fixed UI string, not the computed gap.
                _labelOnlineTime.text = FriendActionHelper.GetUIString().lineFrdOnlineTime;
            }
            else
            {
                NGUITools.SetActive(_labelOnlineTime.gameObject, false);
                NGUITools.SetActive(_labelOnlineTimeTitle.gameObject, false);
                NGUITools.SetActive(_labelUnit.gameObject, false);
            }

            //头像
            NGUITools.SetActive(_textureHeadImageGirl.gameObject, false);
            // Every row draws on the boy widget and hides the girl one; the stored image or the
            // default boy texture is used whatever the friend's gender.
            _textureHeadImageBoy.alpha = 1f;
            _textureHeadImageBoy.mainTexture = item.headImage ?? PhotoCache.Instance.boyTexture;
            // Tells NGUI to redraw the widget with the new texture.
            _textureHeadImageBoy.MarkAsChanged();

            //游戏中标记
            NGUITools.SetActive(_spriteFriend, item.IsFriend);
            // The in-game friend sprite and label follow IsFriend together.
            NGUITools.SetActive(_labelFriend.gameObject, item.IsFriend);

            //按钮状态
            if (item.bOnline == false)
            {
                // When bOnline is false, only invite is offered.
                NGUITools.SetActive(_buttonInvite.gameObject, true);
                NGUITools.SetActive(_buttonRecall.gameObject, false);
            }
            else if(bOfflineTwoDay)
            {
                // Past the two-day gap, recall replaces invite, but it stays hidden once bSend is
                // true.
                NGUITools.SetActive(_buttonInvite.gameObject, false);

                if (item.bSend)
                {
                    NGUITools.SetActive(_buttonRecall.gameObject, false);
                }
                else
                {
                    NGUITools.SetActive(_buttonRecall.gameObject, true);
                }

            }
            else
            {
                // Online within two days: neither button is shown.
                NGUITools.SetActive(_buttonInvite.gameObject, false);
                NGUITools.SetActive(_buttonRecall.gameObject, false);
            }

            // Skipped when an image is already stored or the URL equals the empty string;
            // otherwise the photo is requested by lineId and URL with this row's texture widget as
            // owner, and UILineFriendListDlg.SetHeadImage later stores the texture in the row
            // data.
            if (item.headImage == null && item.headUrl != string.Empty)
            {
                PhotoCache.Instance.QueryLinePhotoWithOwner(item.lineId, item.headUrl, _textureHeadImageBoy);
            }
        }
    }

    /// <summary>
    /// Called through UILineFriendListDlg.SetRecallState; the state holds until the next
    /// OnUpdateItem recomputes the buttons.
    /// </summary>
    public void SetRecallState(bool enableState)
    {
        NGUITools.SetActive(_buttonRecall.gameObject, enableState);
    }
}
