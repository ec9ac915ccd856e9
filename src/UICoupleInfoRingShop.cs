/*
 * Runs the ring shop step: it lists the configured love-token rings with their price and currency,
 * and lets the player fast-buy a ring, give one, or continue once a ring is owned. The ring rows
 * live in the list returned by CoupleInfoController's StartRoutine. RefreshWeddingToolsList fills
 * that list and _RefreshDisplay copies it into the list view. SetInfo shows the couple's names and
 * head images and requests their face photos, which Instance_onGetPhoto applies. resourceRelease
 * destroys the head textures and releases each row's icon loader before the step moves on to the
 * wedding rooms.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using DanceGame;
using Activities;
using ActivityControllers;
using ListItems;
using Gameplay;
using App.Layout;

using Metadata;

public class UICoupleInfoRingShop : MBDlgBase
{
    #region constants
    public const string DialogName = "dialog_proposalRing";
    #endregion

    #region privates

    /// <summary>
    /// Couple shown by SetInfo. It is null after hiding, which makes photo replies return early.
    /// </summary>
    CoupleManager.CoupleInfo info;
    private UIButton Button_headImageLover;
    private UITexture Texture_headImage1;
    private UIButton Button_headImageMine;
    private UITexture Texture_headImage2;
    private UILabel Label_nameLover;
    private UILabel Label_nameMine;
    private UIListView SceneList;
    /// <summary>
    /// Shared controller whose StartRoutine list holds the ring rows. It is fetched by name in
    /// _InitUIComponent.
    /// </summary>
    private CoupleInfoController _controller;
    #endregion
    protected override void OnPostInit()
    {
        _InitUIComponent();
        _RegisterEvent();
    }

    protected override void OnRelease()
    {
        
    }

    /// <summary>
    /// Destroys both head image components, calls Release on each row's icon loader, and empties
    /// the shared list so a later refresh starts from no rows.
    /// </summary>
    private void resourceRelease()
    {
        Destroy(Texture_headImage1);
        Destroy(Texture_headImage2);

        if (_controller != null && _controller.StartRoutine() != null)
        {
            for (int i = 0; i != _controller.StartRoutine().Count; i++)
            {
                if (_controller.StartRoutine()[i].avatar != null)
                {
                    _controller.StartRoutine()[i].avatar.Release();
                }
            }
            _controller.StartRoutine().Clear();
        }
    }
    /// <summary>
    /// Must follow OnPostInit. Loads default photos if either is missing, shows the names in the
    /// two gender colors with default head images, then queries both face photos.
    /// </summary>
    internal void SetInfo(CoupleManager.CoupleInfo info)
    {
        if (PhotoCache.Instance.boyPhotoTexture == null || PhotoCache.Instance.girlTexture == null)
        {
            PhotoCache.Instance.LoadDefaultPhotos();
        }

        this.info = info;
        Label_nameLover.text = info.lover.name;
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
    /// Applies a face photo when roleID matches a partner, falling back to the gender default when
    /// the texture is null. It removes itself on the first reply seen while info is set.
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

    private void SetHeadImage(UITexture Texture_headImage, Texture texture)
    {
        Texture_headImage.alpha = 1;
        Texture_headImage.mainTexture = texture;
        Texture_headImage.MarkAsChanged();
    }

    #region Init & Resource

    /// <summary>
    /// LoadSceneList runs before _controller is assigned, so at this point it only empties the list
    /// view. Ring rows are filled by later refreshes. The controller is then given this view.
    /// </summary>
    private void _InitUIComponent()
    {
        Button_headImageLover = GetDlgItem<UIButton>("Button_headImageLover");
        Texture_headImage1 = Button_headImageLover.GetChildComponent<UITexture>("Texture_headImage");

        Button_headImageMine = GetDlgItem<UIButton>("Button_headImageMine");
        Texture_headImage2 = Button_headImageMine.GetChildComponent<UITexture>("Texture_headImage");

        Label_nameLover = GetDlgItem<UILabel>("Label_nameLover");
        Label_nameMine = GetDlgItem<UILabel>("Label_nameMine");

        SceneList = GetDlgItem<UIListView>("listDynamic_createRng");
        SceneList.DefaultItemType = "item_sceneRing";
		SceneList.SetPrefabType<UIRingListItem>("item_sceneRing");
        LoadSceneList();
        _controller = UIControllerManager.GetUIController<CoupleInfoController>("UICoupleController");
        _controller.SetRingShopView(this);
    }

    protected override void OnShowDialog()
    {
        _RefreshDisplay();
    }

    /// <summary>
    /// Copies every CoupleCandidate from the controller's list into the list view, in order, and
    /// schedules selection of the first row. Without a controller it returns early and leaves the
    /// view unchanged.
    /// </summary>
    private void _RefreshDisplay()
    {
        if (_controller == null)
        {
            return;
        }
        System.Collections.Generic.List<CoupleInfoController.CoupleCandidate> data = _controller.StartRoutine();
        SceneList.RemoveAll();
        for (int i = 0; i != data.Count; i++)
        {
            SceneList.AddItem(data[i]);
        }
        if (SceneList.Length > 0)
        {
            SceneList.SetSelectItemDelay(2, SceneList[0]);
        }
    }
    private void LoadSceneList()
    {
        SceneList.RemoveAll();
        RefreshWeddingToolsList();
        _RefreshDisplay();
    }


    #endregion

    #region EventHandle

    private void _RegisterEvent()
    {

        GameObject button_next = transform.Find("content/subdialog_button/button_next").gameObject;
        UIEventListener.Get(button_next).onClick = OnClick_NextStep;

        GameObject button_cancel = transform.Find("content/subdialog_button/button_cancel").gameObject;
        UIEventListener.Get(button_cancel).onClick = OnClick_Cancel;

        GameObject button_fastBuy = transform.Find("content/subdialog_button/button_buy").gameObject;
        UIEventListener.Get(button_fastBuy).onClick = OnClick_FastBuyRings;

        GameObject button_give = transform.Find("content/subdialog_button/button_give").gameObject;
        UIEventListener.Get(button_give).onClick = OnClick_GiveRings;

    }

    /// <summary>
    /// Reads level, which holds the ring's item id, from the first highlighted row. It opens fast
    /// buy for that id and, when the shopping cart controller exists, flags it as having a pending
    /// purchase.
    /// </summary>
    private void OnClick_FastBuyRings(GameObject go)
    {
        int id = ((SceneList.HighlightItems[0].GetItemData()) as CoupleInfoController.CoupleCandidate).level;
        FastBuyController.OpenFastBuy(id);
        ShopController2 scController = UIControllerManager.GetUIController<ShopController2>("UIShoppingCartController");
        if (null != scController)
        {
            scController.SetPendingPurchase(true);
        }

    }

    /// <summary>
    /// Pairs the highlighted ring's shop item with the ByItem price kind in one-element arrays and
    /// hands them to the give controller. It then prefills the recipient name from mainInfo.meInfo.
    /// </summary>
    private void OnClick_GiveRings(GameObject go)
    {
        GiveController giveController = UIControllerManager.GetUIController<GiveController>("UIGiveController");
        if (null != giveController)
        {
            int ringId = ((SceneList.HighlightItems[0].GetItemData()) as CoupleInfoController.CoupleCandidate).level;
            ShopItem item = Shop.FindItemInShop(ringId);
            ShopItem[] items = new ShopItem[] { item };
            ItemPriceKind[] types = new ItemPriceKind[] { ItemPriceKind.ByItem };
            giveController.GiveShopItems(items, types);
            string lover = CoupleManager.Instance().mainInfo.meInfo.name.getString();
            giveController.SetFriendName(lover);
        }
    }

    /// <summary>
    /// Continues only if the bag holds at least one IT_LOVETOKEN item; otherwise it shows the
    /// configured buyRingsFirst message. resourceRelease runs before the step switches.
    /// </summary>
    private void OnClick_NextStep(GameObject go)
    {
        if (null != UICoupleRoot.Instance)
        {
            IvtrItem[] rings = GameSingleton.GetZeroTypeBagItems().GetItemsByTemplateType(ItemType.IT_LOVETOKEN);
            if (rings.Count() > 0)
            {
                resourceRelease();
                UICoupleRoot.Instance.EnterStep2RWeddingRooms();
            }
            else
            {
                String txt = Config.Item<MarryConfig>().buyRingsFirst;
                SysMessageController.Popup(txt, PopupMessage.MessageBoxStyle.Default);
            }
        }

    }
    private void OnClick_Cancel(GameObject go)
    {
        if (null != UICoupleRoot.Instance)
        {
            UICoupleRoot.Instance.Hide();
        }
    }
    #endregion

    #region model events
    protected override void OnHideDialog()
    {
        info = null;

    }

    /// <summary>
    /// Rebuilds the controller's ring list from MarryConfig.loveTokens in config order, skipping
    /// ids with no item template. Each row reuses CoupleCandidate fields: level is the item id,
    /// Name the template name, avatar the icon loader, age the first shop price, and location the
    /// currency name. A ring missing from the shop is still added, with age and location left
    /// unset.
    /// </summary>
    private void RefreshWeddingToolsList()
    {
        if (_controller == null)
        {
            return;
        }
        int[] rings = Config.Item<MarryConfig>().loveTokens;
        _controller.StartRoutine().Clear();
        for (int i = 0; i != rings.Count(); i++)
        {
            CoupleInfoController.CoupleCandidate ring = new CoupleInfoController.CoupleCandidate();
            IvtrItemTemplate template = Template.GetValue(rings[i]) as IvtrItemTemplate;
            if (template != null)
            {
                ring.level = rings[i];
                ring.Name = template.name;
                ring.avatar = new TextureLoader(template.boy_icon_name);
                ShopItem shopItem = Shop.FindItemInShop(ring.level);
                if (shopItem != null)
                {
                    ring.age = shopItem.Price1;
                    int idx = (int)shopItem.MoneyType;
                    ring.location = Config.Item<MarryConfig>().moneyType[idx];
                }
                _controller.StartRoutine().Add(ring);
            }
        }

    }
    #endregion

    #region view events
    /// <summary>
    /// Does nothing without a couple root. Otherwise it shows the ring shop through the couple
    /// root, and once the dialog component is available it rebuilds the ring list and shows the
    /// dialog modally.
    /// </summary>
    public void EnterRingShopUI()
    {
        if (null == UICoupleRoot.Instance)
            return;

        UICoupleRoot.Instance.ShowRingShopUI();
        DialogManager.Instance().GetUI(typeof(UICoupleInfoRingShop), (Component obj) =>
        {
            RefreshWeddingToolsList();
            DoModal();
        });
    }
    #endregion
}
