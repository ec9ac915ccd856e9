/*
 * Shows up to five search results from FriendMatchManager's candidate list on fixed cards named
 * content1 to content5. OnPostInit gathers each card's widgets into _listSearchFriendComponent in
 * slot order, so candidate index i maps to card i in UpdateUI, in the interaction handler and in
 * FindHeadTexture. UpdateUI fills the cards with default heads and requests the real photos, and
 * UpdatePhoto later places them by matching server and role id. Next resends the search, and
 * Return closes the dialog and restarts the friend center routine.
 */
using UnityEngine;
using System.Collections.Generic;

using ActivityControllers;
using ListItems;
using DanceGame;

public class UISearchFriendResultDlg : MBDlgBase
{
    UIImageButton _buttonNextFriends;

    UIImageButton _buttonReturn;

    UILabel _labelName1;
    UILabel _labelAge1;
    UILabel _labelCity1;
    UISprite _spriteGender1;
    UITexture _textureHead1;

    UIImageButton _buttonInteraction1;

    UILabel _labelName2;
    UILabel _labelAge2;
    UILabel _labelCity2;
    UISprite _spriteGender2;
    UITexture _textureHead2;

    UIImageButton _buttonInteraction2;



    UILabel _labelName3;
    UILabel _labelAge3;
    UILabel _labelCity3;
    UISprite _spriteGender3;
    UITexture _textureHead3;

    UIImageButton _buttonInteraction3;




    UILabel _labelName4;
    UILabel _labelAge4;
    UILabel _labelCity4;
    UISprite _spriteGender4;
    UITexture _textureHead4;

    UIImageButton _buttonInteraction4;



    UILabel _labelName5;
    UILabel _labelAge5;
    UILabel _labelCity5;
    UISprite _spriteGender5;
    UITexture _textureHead5;

    UIImageButton _buttonInteraction5;


    /// <summary>
    /// Groups one card's widgets so that code can reach a card by slot index instead of through the
    /// numbered fields.
    /// </summary>
    struct FriendCardWidgets
    {
        public UILabel NameLabel;
        public UILabel AgeLabel;
        public UILabel CityLabel;
        public UISprite GenderSprite;
        public UITexture HeadTexture;

        public UIImageButton InteractionButton;
    }

    /// <summary>
    /// Holds five entries, with content1 first; the order matters because slot index is used as
    /// candidate index.
    /// </summary>
    List<FriendCardWidgets> _listSearchFriendComponent = new List<FriendCardWidgets>();
    

    protected override void OnPostInit()
    {
        InitUIComponent();

        RegisterEvent();
    }

    void InitUIComponent()
    {
        _buttonNextFriends = GetDlgItem<UIImageButton>("Button_next");

        _buttonReturn = GetDlgItem<UIImageButton>("Button_return");

        _labelName1 = GetDlgItem<UILabel>("content1/Label_name");
        _labelAge1 = GetDlgItem<UILabel>("content1/Label_age");
        _labelCity1 = GetDlgItem<UILabel>("content1/Label_city");
        _spriteGender1 = GetDlgItem<UISprite>("content1/Sprite");
        _textureHead1 = GetDlgItem<UITexture>("content1/Texture");

        _buttonInteraction1 = GetDlgItem<UIImageButton>("content1/Button_itemInfo");



        _labelName2 = GetDlgItem<UILabel>("content2/Label_name");
        _labelAge2 = GetDlgItem<UILabel>("content2/Label_age");
        _labelCity2 = GetDlgItem<UILabel>("content2/Label_city");
        _spriteGender2 = GetDlgItem<UISprite>("content2/Sprite");
        _textureHead2 = GetDlgItem<UITexture>("content2/Texture");

        _buttonInteraction2 = GetDlgItem<UIImageButton>("content2/Button_itemInfo");



        _labelName3 = GetDlgItem<UILabel>("content3/Label_name");
        _labelAge3 = GetDlgItem<UILabel>("content3/Label_age");
        _labelCity3 = GetDlgItem<UILabel>("content3/Label_city");
        _spriteGender3 = GetDlgItem<UISprite>("content3/Sprite");
        _textureHead3 = GetDlgItem<UITexture>("content3/Texture");

        _buttonInteraction3 = GetDlgItem<UIImageButton>("content3/Button_itemInfo");




        _labelName4 = GetDlgItem<UILabel>("content4/Label_name");
        _labelAge4 = GetDlgItem<UILabel>("content4/Label_age");
        _labelCity4 = GetDlgItem<UILabel>("content4/Label_city");
        _spriteGender4 = GetDlgItem<UISprite>("content4/Sprite");
        _textureHead4 = GetDlgItem<UITexture>("content4/Texture");

        _buttonInteraction4 = GetDlgItem<UIImageButton>("content4/Button_itemInfo");



        _labelName5 = GetDlgItem<UILabel>("content5/Label_name");
        _labelAge5 = GetDlgItem<UILabel>("content5/Label_age");
        _labelCity5 = GetDlgItem<UILabel>("content5/Label_city");
        _spriteGender5 = GetDlgItem<UISprite>("content5/Sprite");
        _textureHead5 = GetDlgItem<UITexture>("content5/Texture");

        _buttonInteraction5 = GetDlgItem<UIImageButton>("content5/Button_itemInfo");

        // Cleared first so a repeated init cannot push the list past five entries and shift the
        // index-to-card mapping.
        _listSearchFriendComponent.Clear();
        InitSearchFriendComponentList(_labelName1, _labelAge1, _labelCity1, _spriteGender1, _textureHead1, _buttonInteraction1);
        InitSearchFriendComponentList(_labelName2, _labelAge2, _labelCity2, _spriteGender2, _textureHead2, _buttonInteraction2);
        InitSearchFriendComponentList(_labelName3, _labelAge3, _labelCity3, _spriteGender3, _textureHead3, _buttonInteraction3);
        InitSearchFriendComponentList(_labelName4, _labelAge4, _labelCity4, _spriteGender4, _textureHead4, _buttonInteraction4);
        InitSearchFriendComponentList(_labelName5, _labelAge5, _labelCity5, _spriteGender5, _textureHead5, _buttonInteraction5);
    }

    /// <summary>
    /// Packs one card's widgets into a FriendCardWidgets value and appends it, so the order of
    /// calls decides the slot index.
    /// </summary>
    void InitSearchFriendComponentList(UILabel name, UILabel age, UILabel city, UISprite gender, UITexture head, UIImageButton interaction)
    {
        FriendCardWidgets item;
        item = new FriendCardWidgets();
        item.NameLabel = name;
        item.AgeLabel = age;
        item.CityLabel = city;
        item.GenderSprite = gender;
        item.HeadTexture = head;
        item.InteractionButton = interaction;

        _listSearchFriendComponent.Add(item);
    }


    void RegisterEvent()
    {
        GetEventHandler("Button_next").onClick += onButtonNextFriends;

        GetEventHandler("Button_return").onClick += onButtonReturn;

        // All five interaction buttons share one handler, which finds its slot by comparing the
        // clicked object.
        UIEventListener.Get(_buttonInteraction1.gameObject).onClick += onButtonInteraction;
        UIEventListener.Get(_buttonInteraction2.gameObject).onClick += onButtonInteraction;
        UIEventListener.Get(_buttonInteraction3.gameObject).onClick += onButtonInteraction;
        UIEventListener.Get(_buttonInteraction4.gameObject).onClick += onButtonInteraction;
        UIEventListener.Get(_buttonInteraction5.gameObject).onClick += onButtonInteraction;
    }

    /// <summary>
    /// Requests a new batch with the filter already held by FriendMatchManager; the cards change
    /// only when UpdateUI runs again.
    /// </summary>
    void onButtonNextFriends(GameObject go)
    {
        FriendMatchManager.GetInstance().SendFindQualifiedFriends();
    }

    /// <summary>
    /// Hides this dialog, then asks FriendCenterController to StartRoutine if that controller is
    /// found.
    /// </summary>
    void onButtonReturn(GameObject go)
    {
        Show(false);
        
        FriendCenterController sc = UIControllerManager.GetUIController<FriendCenterController>("UIFriendCenterController");
        if (null != sc)
        {
            sc.StartRoutine();
        }
    }

    /// <summary>
    /// Checks the five slots for the clicked button and forwards the candidate at the same index in
    /// GetCandidates to SocialController.
    /// </summary>
    void onButtonInteraction(GameObject go)
    {
        List<FriendMatchManager.CandidateInfo> data = FriendMatchManager.GetInstance().GetCandidates();

        for (int index = 0; index < 5; index++)
        {
            if (go == _listSearchFriendComponent[index].InteractionButton.gameObject)
            {
                SocialController sc = UIControllerManager.GetUIController<SocialController>("UISocialController");
                sc.ForwardSocialEvent(data[index].roleId, (Metadata.Gender)(int)data[index].gender, data[index].name);
            }
        }
    }

    /// <summary>
    /// With three candidates, for example, slots 0 to 2 are shown and filled and slots 3 and 4 are
    /// hidden. Gender 0 gets the boy default head and sprite, and other values the girl ones. A
    /// count above five logs an error and leaves every card as it was.
    /// </summary>
    public void UpdateUI()
    {
        if (null == PhotoCache.Instance.boyPhotoTexture || null == PhotoCache.Instance.girlTexture)
        {
            PhotoCache.Instance.LoadDefaultPhotos();
        }

        List<FriendMatchManager.CandidateInfo> data = FriendMatchManager.GetInstance().GetCandidates();

        int count = data.Count;

        if (count <= 5)
        {
            for (int i = 0; i < count; i++)
            {
                NGUITools.SetActive(_listSearchFriendComponent[i].NameLabel.gameObject, true);
                NGUITools.SetActive(_listSearchFriendComponent[i].AgeLabel.gameObject, true);
                NGUITools.SetActive(_listSearchFriendComponent[i].CityLabel.gameObject, true);
                NGUITools.SetActive(_listSearchFriendComponent[i].HeadTexture.gameObject, true);
                NGUITools.SetActive(_listSearchFriendComponent[i].GenderSprite.gameObject, true);
                NGUITools.SetActive(_listSearchFriendComponent[i].InteractionButton.gameObject, true);

                _listSearchFriendComponent[i].NameLabel.text = data[i].name;
                _listSearchFriendComponent[i].AgeLabel.text = data[i].age;
                _listSearchFriendComponent[i].CityLabel.text = data[i].city;
                if (0 == data[i].gender)
                {
                    _listSearchFriendComponent[i].HeadTexture.mainTexture = PhotoCache.Instance.boyPhotoTexture;
                    _listSearchFriendComponent[i].GenderSprite.spriteName = "common_sprite_a141";//man
                }
                else
                {
                    _listSearchFriendComponent[i].HeadTexture.mainTexture = PhotoCache.Instance.girlTexture;
                    _listSearchFriendComponent[i].GenderSprite.spriteName = "common_sprite_a140";//woman
                }
                _listSearchFriendComponent[i].HeadTexture.color = Color.white;

                //load photo texture
                PhotoCache.Instance.QueryFacePhoto(data[i].serverId, data[i].roleId, true, false);
            }

            for (int i = count; i < 5; i++)
            {
                NGUITools.SetActive(_listSearchFriendComponent[i].NameLabel.gameObject, false);
                NGUITools.SetActive(_listSearchFriendComponent[i].AgeLabel.gameObject, false);
                NGUITools.SetActive(_listSearchFriendComponent[i].CityLabel.gameObject, false);
                NGUITools.SetActive(_listSearchFriendComponent[i].HeadTexture.gameObject, false);
                NGUITools.SetActive(_listSearchFriendComponent[i].GenderSprite.gameObject, false);
                NGUITools.SetActive(_listSearchFriendComponent[i].InteractionButton.gameObject, false);
            }
        }
        else
        {
            Debug.LogError("UISearchFriendResultDlg:Update--friend count is error!");
        }
    }

    /// <summary>
    /// Applies only small photos for a role shown on a card. A null texture falls back to the
    /// gender default reported by FindHeadTexture, and MarkAsChanged flags the widget for redraw.
    /// </summary>
    public void UpdatePhoto(int serverID, long roleID, Texture2D texture, bool issmall)
    {
        byte gender = 0;

        UITexture tex = FindHeadTexture(serverID, roleID, out gender);
        if (null != tex && issmall)
        {
            tex.alpha = 1;
            tex.mainTexture = texture ?? (gender == 0 ? PhotoCache.Instance.boyPhotoTexture : PhotoCache.Instance.girlTexture);
            tex.MarkAsChanged();
        }
    }

    /// <summary>
    /// Returns the head texture of the first candidate whose serverId and roleId both match, along
    /// with that candidate's gender; with no match it returns null and gender 0. The candidate
    /// index is used directly as the card index.
    /// </summary>
    UITexture FindHeadTexture(int serverID, long roleID, out byte gender)
    {
        List<FriendMatchManager.CandidateInfo> data = FriendMatchManager.GetInstance().GetCandidates();

        for (int i = 0; i < data.Count; i++)
        {
            if (data[i].serverId == serverID)
            {
                if (data[i].roleId == roleID)
                {
                    gender = data[i].gender;
                    return _listSearchFriendComponent[i].HeadTexture;
                }
            }
        }

        gender = 0;
        return null;
    }

}
