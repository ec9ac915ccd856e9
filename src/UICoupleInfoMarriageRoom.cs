/*
 * Shows a dialog where the player picks a wedding room scene and asks the server to create it.
 * OnPostInit looks up the widgets, fills the scene list once from the configured room item ids,
 * and wires the next and cancel buttons. SetInfo then shows both partners' names and default head
 * images, and it asks PhotoCache for each partner's face photo. Instance_onGetPhoto applies each
 * photo as it arrives. OnHideDialog clears the couple info, so photo replies that come in after
 * the dialog hides are dropped.
 */
using UnityEngine;
using System;

using DanceGame;
using Activities;
using ActivityControllers;
using ListItems;
using Gameplay;
using App.Layout;

using Metadata;

public class UICoupleInfoMarriageRoom : MBDlgBase
{
    #region constants
    public const string DialogName = "dialog_createMarriageRoom";
    #endregion

    #region privates

    /// <summary>
    /// Couple being shown. SetInfo sets it and hiding clears it; while it is null, photo callbacks
    /// do nothing.
    /// </summary>
    CoupleManager.CoupleInfo info;

    private UIButton Button_headImageLover;
    private UITexture Texture_headImage1;
    private UIButton Button_headImageMine;
    private UITexture Texture_headImage2;
    private UILabel Label_nameLover;
    private UILabel Label_nameMine;
    private UIListView SceneList;
    #endregion
    protected override void OnPostInit()
    {
        _InitUIComponent();
        _RegisterEvent();
    }

    protected override void OnRelease()
    {
        
    }

    private void resourceRelease()
    {
        OnRelease();
    }
    /// <summary>
    /// Must run after OnPostInit, because it writes to widgets found there. Default photos are
    /// loaded first when either one is missing, so both head images get a placeholder before the
    /// real photos reply.
    /// </summary>
    internal void SetInfo(CoupleManager.CoupleInfo info)
    {
        if (PhotoCache.Instance.boyPhotoTexture == null || PhotoCache.Instance.girlTexture == null)
        {
            PhotoCache.Instance.LoadDefaultPhotos();
        }


        this.info = info;
        Label_nameLover.text = info.lover.name;
        // Female names get one fixed color and every other gender gets the other; the same pair of
        // colors is used on both labels.
        Label_nameLover.color = info.lover.gender == Gender.Female ? new Color(1, 0.34509804f, 0.87450981f) : new Color(0.4f, 0.69803923f, 0.99215686f);
        Label_nameMine.text = info.me.name;
        Label_nameMine.color = info.me.gender == Gender.Female ? new Color(1, 0.34509804f, 0.87450981f) : new Color(0.4f, 0.69803923f, 0.99215686f);
        SetHeadImage(Texture_headImage1, info.me.gender == Gender.Male ? PhotoCache.Instance.boyPhotoTexture : PhotoCache.Instance.girlTexture);
        SetHeadImage(Texture_headImage2, info.lover.gender == Gender.Male ? PhotoCache.Instance.boyPhotoTexture : PhotoCache.Instance.girlTexture);

        
        PhotoCache.Instance.AddFacePhotoHandler(Instance_onGetPhoto);
        PhotoCache.Instance.QueryFacePhoto(Game.Instance.CurServerId, info.me.id, true, false);
        PhotoCache.Instance.AddFacePhotoHandler(Instance_onGetPhoto);
        PhotoCache.Instance.QueryFacePhoto(Game.Instance.CurServerId, info.lover.id, true, false);
    }

    /// <summary>
    /// PhotoCache calls this with a role's face photo. roleID is compared with both partners' ids,
    /// and replies for any other role are ignored. A null texture falls back to that partner's
    /// default gender photo. The handler removes itself on the first reply that arrives while info
    /// is set.
    /// </summary>
    private void Instance_onGetPhoto(int serverID, long roleID, Texture2D texture, bool issamll)
    {
        if (info == null)
        {
            return;
        }
		PhotoCache.Instance.RemoveFacePhotoHandler(Instance_onGetPhoto);
        if (roleID == info.me.id)
        {
            SetHeadImage(Texture_headImage2, texture != null ? texture : (info.me.gender == Gender.Male ? PhotoCache.Instance.boyPhotoTexture : PhotoCache.Instance.girlTexture));
        }
        else if (roleID == info.lover.id)
        {
            SetHeadImage(Texture_headImage1, texture != null ? texture : (info.lover.gender == Gender.Male ? PhotoCache.Instance.boyPhotoTexture : PhotoCache.Instance.girlTexture));
        }
    }

    /// <summary>
    /// Forces the widget fully opaque and marks it changed, so NGUI redraws it with the new
    /// texture.
    /// </summary>
    private void SetHeadImage(UITexture Texture_headImage, Texture texture)
    {
        Texture_headImage.alpha = 1;
        Texture_headImage.mainTexture = texture;
        Texture_headImage.MarkAsChanged();
    }


    #region Init & Resource

    /// <summary>
    /// Each head button must hold a child named Texture_headImage. The list is told to build
    /// UIWaitingRoomListItem rows before LoadSceneList adds data.
    /// </summary>
    private void _InitUIComponent()
    {
        Button_headImageLover = GetDlgItem<UIButton>("Button_headImageLover");
        Texture_headImage1 = Button_headImageLover.GetChildComponent<UITexture>("Texture_headImage");

        Button_headImageMine = GetDlgItem<UIButton>("Button_headImageMine");
        Texture_headImage2 = Button_headImageMine.GetChildComponent<UITexture>("Texture_headImage");

        Label_nameLover = GetDlgItem<UILabel>("Label_nameLover");
        Label_nameMine = GetDlgItem<UILabel>("Label_nameMine");

        SceneList = GetDlgItem<UIListView>("listDynamic_createRoom");
        SceneList.DefaultItemType = "item_sceneRoom";
		SceneList.SetPrefabType<UIWaitingRoomListItem>("item_sceneRoom");
        LoadSceneList();
    }
    /// <summary>
    /// Builds the list only once: if it already has rows it returns and keeps the current rows and
    /// selection. Each configured room id becomes one row. Index is the item template id, Settings
    /// is its icon loader, Password is the first shop price as text, and Description is the
    /// currency name taken from moneyType by the shop item's money type. The first row is then
    /// selected, so Enter works without a click.
    /// </summary>
    public void LoadSceneList()
    {
        if (null != SceneList && SceneList.Count() > 0)
            return;
        SceneList.RemoveAll();
        int[] itemIds = Config.Item<MarryConfig>().marryRooms;
        for (int i = 0; i != itemIds.Count(); i++)
        {
            RoomListItemData item = new RoomListItemData();
            IvtrItemTemplate template = Template.GetValue(itemIds[i]) as IvtrItemTemplate;
            item.Index = template.id;
            item.Settings = new TextureLoader(template.boy_icon_name);
            item.RoomName = template.name;
            ShopItem shopItem = Shop.FindItemInShop(item.Index);
            item.Password = shopItem.Price1.ToString();
            item.Description = Config.Item<MarryConfig>().moneyType[(int)shopItem.MoneyType];
            SceneList.AddItem(item);
        }
        if (SceneList.Length > 0)
        {
            SceneList.CurrentSelectedItem = SceneList[0];
        }
    }
    #endregion

    #region EventHandle

    /// <summary>
    /// Buttons are found by path under content/subdialog_button. Assigning onClick replaces any
    /// earlier handler rather than adding another one.
    /// </summary>
    private void _RegisterEvent()
    {
        

        GameObject button_next = transform.Find("content/subdialog_button/button_next").gameObject;
        UIEventListener.Get(button_next).onClick = _OnClickEnterWeddingRoom;

        GameObject button_cancel = transform.Find("content/subdialog_button/button_cancel").gameObject;
        UIEventListener.Get(button_cancel).onClick = _OnClickCancelWeddingRoom;

        
    }

    /// <summary>
    /// Does nothing when there is no UICoupleRoot or no highlighted row. The create request sends
    /// an empty string, the current hall type and the highlighted row's Index, which is the room
    /// item template id. It then raises the CreateRoom guide event.
    /// </summary>
    private void _OnClickEnterWeddingRoom(GameObject go)
    {
        if (null != UICoupleRoot.Instance)
        {
            var highLightedItem = SceneList.HighlightItems;
            if (highLightedItem.Length == 0)
            {
                return;
            }
            var SceneId = ((highLightedItem[0].GetItemData()) as RoomListItemData).Index;
            RequestSender.SendRoomCreateItemRoom(string.Empty, (int)Game.Instance.HallType, SceneId);
            PlayerGuideManager.Instance().TryTriggerEvent("CreateRoom");
        }
    }
    
    private void _OnClickCancelWeddingRoom(GameObject go)
    {
        if (null != UICoupleRoot.Instance)
        {
            resourceRelease();
            UICoupleRoot.Instance.Hide();
        }
    }
    #endregion

    #region model events

    #endregion

    #region view events
    /// <summary>
    /// With info cleared, later photo replies return early in Instance_onGetPhoto.
    /// </summary>
    protected override void OnHideDialog()
    {
        info = null;
    }


    /// <summary>
    /// Switches the couple root to the room-choosing UI. Does nothing when no couple root exists.
    /// </summary>
    public void EnterMarriageRoomUI()
    {
        if (null == UICoupleRoot.Instance)
            return;
        UICoupleRoot.Instance.ShowMarriageRoomChooseUI();
    }
    #endregion
}
