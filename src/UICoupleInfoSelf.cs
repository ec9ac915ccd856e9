/*
 * Shows the local player's couple (names, pledges, sweetness score and face photos) and passes
 * button clicks on to CoupleManager or UICoupleRoot. OnPostInit looks up the widgets, wires the
 * click and submit handlers, and subscribes to face-photo replies and sweetness changes; OnRelease
 * removes those two subscriptions. SetInfo fills the widgets, sets gender placeholder photos, then
 * queries the real photos, which arrive later in Instance_onGetPhoto and replace the placeholders.
 * Showing the dialog saves the baby transform, and hiding restores it and clears info, so photo
 * replies that come in after hide are ignored.
 */
using UnityEngine;

using DanceGame;
using Activities;
using ActivityControllers;
using ListItems;
using Gameplay;
using App.Layout;
using Metadata;

/// <summary>
/// The player's own couple dialog: kiss, propose, sweetness events, break up and pledge editing.
/// </summary>
public class UICoupleInfoSelf : MBDlgBase
{
    #region constants
    public const string DialogName = "dialog_coupleInfoMine";
    #endregion

    #region privates
    
    /// <summary>
    /// The couple on display: SetInfo sets it, OnHideDialog clears it, and the photo handler and
    /// the break-up click read it.
    /// </summary>
    CoupleManager.CoupleInfo info;

    private UIImageButton Button_kiss;
    private UIImageButton Button_marry;
    private UIImageButton Button_sweet;
    private UIImageButton Button_breakUp;
    private UIButton Button_headImageLover;
    private UITexture Texture_headImage1;
    private UIButton Button_headImageMine;
    private UITexture Texture_headImage2;
    private UILabel Label_manifestoLover;
    private UIInput Input_manifesto;
    private UILabel Label_nameLover;
    private UILabel Label_nameMine;
    private UILabel Label_sweetValue;
    private UISprite Sprite_sexLover;
    private UISprite Sprite_sexMine;
    #endregion
    protected override void OnPostInit()
    {
        _InitUIComponent();
        _RegisterEvent();
        PhotoCache.Instance.AddFacePhotoHandler(Instance_onGetPhoto);
        // Sweetness pushes from CoupleManager write the label directly, without info, so the score
        // can change after SetInfo has run.
        CoupleManager.Instance().onLoveValueChanged += OnLoveValueChanged;
    }

    protected override void OnRelease()
    {
        PhotoCache.Instance.RemoveFacePhotoHandler(Instance_onGetPhoto);
        CoupleManager.Instance().onLoveValueChanged -= OnLoveValueChanged;
    }


    private void OnLoveValueChanged(long loveValue)
    {
        // The number is written as is, so a pushed value of 0 shows as "0".
        Label_sweetValue.text = loveValue.ToString();
    }

    internal void SetInfo(CoupleManager.CoupleInfo info)
    {
        // Placeholders are loaded only when either one is missing, so both gender textures exist
        // before SetHeadImage uses them below.
        if (PhotoCache.Instance.boyPhotoTexture == null || PhotoCache.Instance.girlTexture == null)
        {
            PhotoCache.Instance.LoadDefaultPhotos();
        }

          
        this.info = info;
        // The lover label shows loverInfo's pledge and the editable
        // field shows meInfo's.
        Label_manifestoLover.text = info.loverInfo.love_announce.getString();
        Input_manifesto.text = info.meInfo.love_announce.getString();

        Label_nameLover.text = info.lover.name;
        Label_nameLover.color = info.lover.gender == Gender.Female ? new Color(1, 0.34509804f, 0.87450981f) : new Color(0.4f, 0.69803923f, 0.99215686f);
        Label_nameMine.text = info.me.name;
        Label_nameMine.color = info.me.gender == Gender.Female ? new Color(1, 0.34509804f, 0.87450981f) : new Color(0.4f, 0.69803923f, 0.99215686f);
        Sprite_sexLover.spriteName = info.lover.gender == Gender.Female ? "common_sprite_a140" : "common_sprite_a141";
        Sprite_sexMine.spriteName = info.me.gender == Gender.Female ? "common_sprite_a140" : "common_sprite_a141";
        Label_sweetValue.text = info.loverInfo.love_value.ToString();
       
        // Placeholders are set before the queries so neither slot is empty while photos load;
        // Texture_headImage1 takes me's gender here and Texture_headImage2 takes lover's.
        SetHeadImage(Texture_headImage1, info.me.gender == Gender.Male ? PhotoCache.Instance.boyPhotoTexture : PhotoCache.Instance.girlTexture);
        SetHeadImage(Texture_headImage2, info.lover.gender == Gender.Male ? PhotoCache.Instance.boyPhotoTexture : PhotoCache.Instance.girlTexture);

        // Replies come back through Instance_onGetPhoto on the shared PhotoCache handler, possibly
        // after info has been replaced or cleared.
        PhotoCache.Instance.QueryFacePhoto(Game.Instance.CurServerId, info.me.id, true, false);
        PhotoCache.Instance.QueryFacePhoto(Game.Instance.CurServerId, info.lover.id, true, false);
        // The marry button is disabled while Stamp() is above zero and enabled when it is zero or
        // below.
        if (((Player)LocalPlayer.GetInstance()).Stamp() > 0)
        {
            // The enabled state is recomputed on each SetInfo call, so it reflects Stamp() at the
            // moment the info is set.
            if (null != Button_marry)
                Button_marry.isEnabled = false;
        }
        else
        {
            if (null != Button_marry)
                Button_marry.isEnabled = true;
        }
    }

    /// <summary>
    /// Slots are crossed over as in the other couple dialogs.
    /// </summary>
    private void Instance_onGetPhoto(int serverID, long roleID, Texture2D texture, bool issamll)
    {
        // After hide, info is null, so late photo replies are dropped here.
        if (info == null)
        {
            return;
        }
        // me is matched first, so if both ids were equal only Texture_headImage2 would update; a
        // null texture falls back to the matching gender placeholder.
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
        // Alpha is forced to 1 and MarkAsChanged is called so the widget redraws with the new
        // texture even if it was faded.
        Texture_headImage.alpha = 1;
        Texture_headImage.mainTexture = texture;
        Texture_headImage.MarkAsChanged();
    }
    

    #region Init & Resource

    private void _InitUIComponent()
    {
        Button_kiss = GetDlgItem<UIImageButton>("Button_kiss");
        Button_marry = GetDlgItem<UIImageButton>("Button_marry");
        Button_sweet = GetDlgItem<UIImageButton>("Button_sweet");
        // The break-up button sits under ctrlgroup_breakUp, so it is found by that path rather
        // than by its bare name.
        Button_breakUp = GetDlgItem<UIImageButton>("ctrlgroup_breakUp/Button_breakUp");

        Button_headImageLover = GetDlgItem<UIButton>("Button_headImageLover");
        // Both head buttons have a child with the same name, so each texture slot is bound through
        // its own parent button.
        Texture_headImage1 = Button_headImageLover.GetChildComponent<UITexture>("Texture_headImage");

        Button_headImageMine = GetDlgItem<UIButton>("Button_headImageMine");
        Texture_headImage2 = Button_headImageMine.GetChildComponent<UITexture>("Texture_headImage");

        Label_manifestoLover = GetDlgItem<UILabel>("Label_manifestoLover");
        Input_manifesto = GetDlgItem<UIInput>("Input_manifesto");
        Label_nameLover = GetDlgItem<UILabel>("Label_nameLover");
        Label_nameMine = GetDlgItem<UILabel>("Label_nameMine");
        // The sweetness label is a child of Button_sweet, so Button_sweet must be found before
        // this line runs.
        Label_sweetValue = Button_sweet.GetChildComponent<UILabel>("Label_sweetValue");
        Sprite_sexLover = GetDlgItem<UISprite>("Sprite_sexLover");
        Sprite_sexMine = GetDlgItem<UISprite>("Sprite_sexMine");

        // The pledge is capped at 60 characters before it is submitted.
        Input_manifesto.maxChars = 60;
    }
    
    #endregion
    #region EventHandle

    private void _RegisterEvent()
    {
        // Handlers are added with +=; if this runs more than once, each click fires them again.
        UIEventListener.Get(Button_kiss.gameObject).onClick += delegate(GameObject g)
        {
            // The kiss click does nothing but pass the constant 1 to CoupleManager's SwitchAction.
            CoupleManager.Instance().SwitchAction(1);
        };
        UIEventListener.Get(Button_marry.gameObject).onClick += onButtonMarryClick;
        UIEventListener.Get(Button_sweet.gameObject).onClick += delegate(GameObject g)
        {
            // The sweet and marry clicks do nothing while UICoupleRoot.Instance is null.
            if (null != UICoupleRoot.Instance)
            {
                UICoupleRoot.Instance.ShowSweetEvents();
            }
        };
        UIEventListener.Get(Button_breakUp.gameObject).onClick += delegate(GameObject g)
        {
            // Uses info without a null check; after hide, info is null.
            UICoupleRoot.Instance.ShowBreak(info.lover.name);
        };


        // Submitting the input hands the pledge text straight to CoupleManager.
        Input_manifesto.onSubmit += CoupleManager.Instance().SendAnnounce;
        
    }
    /// <summary>
    /// 点击求婚按钮跳转到求婚界面.
    /// </summary>
    /// <param name="go"> The go. </param>
    public void onButtonMarryClick(GameObject go)
    {
        if (null != UICoupleRoot.Instance)
        {
            UICoupleRoot.Instance.EnterStep14Rings();
        }
    }
    #endregion

    #region model events
    protected override void OnHideDialog()
    {
        // Restores the transform that OnShowDialog saved, so every show must be followed by a
        // hide.
        DemoBabyManager.RestoreBabyInWaitRoom();
        
        
        // Clearing info here is what makes Instance_onGetPhoto ignore replies while the dialog is
        // hidden.
        info = null;
    }
    /// <summary>
    /// Saves the baby transform that OnHideDialog restores.
    /// </summary>
    protected override void OnShowDialog()
    {
        DemoBabyManager.SaveBabyTransform();
    }
    #endregion
}
