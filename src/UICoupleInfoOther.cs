/*
 * Shows a couple's profile: both names, gender icons, love pledges, sweet value and head images.
 * The face photo handler is registered in OnPostInit and removed in OnRelease, so it stays
 * attached for the dialog's whole life. Each reply is ignored unless SetInfo has stored a couple.
 * SetInfo fills the widgets, puts default gender photos in place, then queries both face photos.
 * Showing and hiding the dialog save and restore the demo baby's transform.
 */
using UnityEngine;

using DanceGame;
using Activities;
using ActivityControllers;
using ListItems;
using Gameplay;
using App.Layout;
using Metadata;

public class UICoupleInfoOther : MBDlgBase
{
    #region constants
    public const string DialogName = "dialog_coupleInfoOthers";
    #endregion

    #region privates

    /// <summary>
    /// Set by SetInfo and cleared on hide; while it is null, photo replies do nothing.
    /// </summary>
    CoupleManager.CoupleInfo info;

    private UIButton Button_headImageLover;
    private UITexture Texture_headImage1;
    private UIButton Button_headImageMine;
    private UITexture Texture_headImage2;
    private UILabel Label_manifestoLover;
    private UILabel Label_manifestoMine;
    private UILabel Label_nameLover;
    private UILabel Label_nameMine;
    private UILabel Label_sweetValue;
    private UISprite Sprite_sexLover;
    private UISprite Sprite_sexMine;
    #endregion
    protected override void OnPostInit()
    {
        _InitUIComponent();
        PhotoCache.Instance.AddFacePhotoHandler(Instance_onGetPhoto);
    }

    protected override void OnRelease()
    {
        PhotoCache.Instance.RemoveFacePhotoHandler(Instance_onGetPhoto);
    }

    /// <summary>
    /// Must follow OnPostInit, which finds the widgets written here.
    /// </summary>
    internal void SetInfo(CoupleManager.CoupleInfo info)
    {
        if (PhotoCache.Instance.boyPhotoTexture == null || PhotoCache.Instance.girlTexture == null)
        {
            PhotoCache.Instance.LoadDefaultPhotos();
        }
        this.info = info;
        // The "Lover" label shows loverInfo's pledge and the "Mine" label shows meInfo's pledge.
        Label_manifestoLover.text = info.loverInfo.love_announce.getString();
        Label_manifestoMine.text = info.meInfo.love_announce.getString();

        Label_nameLover.text = info.lover.name;
        Label_nameLover.color = info.lover.gender == Gender.Female ? new Color(1, 0.34509804f, 0.87450981f) : new Color(0.4f, 0.69803923f, 0.99215686f);
        Label_nameMine.text = info.me.name;
        Label_nameMine.color = info.me.gender == Gender.Female ? new Color(1, 0.34509804f, 0.87450981f) : new Color(0.4f, 0.69803923f, 0.99215686f);
        // The same female/other split used for the name colors picks one of two sprite names.
        Sprite_sexLover.spriteName = info.lover.gender == Gender.Female ? "common_sprite_a140" : "common_sprite_a141";
        Sprite_sexMine.spriteName = info.me.gender == Gender.Female ? "common_sprite_a140" : "common_sprite_a141";
        // The sweet value is read from loverInfo only.
        Label_sweetValue.text = info.loverInfo.love_value.ToString();

        SetHeadImage(Texture_headImage1, info.me.gender == Gender.Male ? PhotoCache.Instance.boyPhotoTexture : PhotoCache.Instance.girlTexture);
        SetHeadImage(Texture_headImage2, info.lover.gender == Gender.Male ? PhotoCache.Instance.boyPhotoTexture : PhotoCache.Instance.girlTexture);


        PhotoCache.Instance.QueryFacePhoto(Game.Instance.CurServerId, info.me.id, true, false);
        PhotoCache.Instance.QueryFacePhoto(Game.Instance.CurServerId, info.lover.id, true, false);
    }
   
    /// <summary>
    /// Matches the reply's roleID against both partners and ignores any other role. A null texture
    /// falls back to that partner's default gender photo. Unlike the other couple dialogs, this
    /// handler stays registered after a reply.
    /// </summary>
    private void Instance_onGetPhoto(int serverID, long roleID, Texture2D texture, bool issamll)
    {
        if (info == null)
        {
            return;
        }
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

    private void _InitUIComponent()
    {
        Button_headImageLover = GetDlgItem<UIButton>("Button_headImageLover");
        Texture_headImage1 = Button_headImageLover.transform.Find("Texture_headImage").GetComponent<UITexture>();

        Button_headImageMine = GetDlgItem<UIButton>("Button_headImageMine");
        Texture_headImage2 = Button_headImageMine.transform.Find("Texture_headImage").GetComponent<UITexture>();

        Label_manifestoLover = GetDlgItem<UILabel>("Label_manifestoLover");
        Label_manifestoMine = GetDlgItem<UILabel>("Label_manifestoMine");
        Label_nameLover = GetDlgItem<UILabel>("Label_nameLover");
        Label_nameMine = GetDlgItem<UILabel>("Label_nameMine");
        Label_sweetValue = GetDlgItem<UILabel>("Label_sweetValue");
        Sprite_sexLover = GetDlgItem<UISprite>("Sprite_sexLover");
        Sprite_sexMine = GetDlgItem<UISprite>("Sprite_sexMine");
    }
    
    #endregion
    /// <summary>
    /// Restores the baby transform saved in OnShowDialog, then clears info so late photo replies
    /// are dropped.
    /// </summary>
    protected override void OnHideDialog()
    {
        DemoBabyManager.RestoreBabyInWaitRoom();


        info = null;
    }
    /// <summary>
    /// Saves the transform that OnHideDialog later restores, so the two calls work as a pair.
    /// </summary>
    protected override void OnShowDialog()
    {
        DemoBabyManager.SaveBabyTransform();
    }
}
