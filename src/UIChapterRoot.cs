/*
 * Drives a chapter and subchapter selection screen built from NGUI list views and dialogs, with
 * all data and actions going through the ChapterController fetched by the name
 * "UIChapterController". UIChapterRoot creates its dialogs in OnPreInit, then in OnPostInit looks
 * up their widgets, wires button handlers, registers itself with the controller and fills the
 * chapter, subchapter and rank lists. The list item classes look up their child widgets once, on
 * their first update, and route clicks back to the controller. The controller's current chapter
 * and subchapter IDs decide which items are selected, checked or marked on each refresh, and most
 * changes reach the screen through RefreshItemUI on the item proxies.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Metadata;
using DanceGame;
using ActivityControllers;
using ListItems;
using Gameplay;
using App.Layout;

/// <summary>
/// Row of the small subchapter list: shows summary and name, badge sprites and a pending mark, and
/// opens its subchapter when clicked.
/// </summary>
public class UISubchapterItem : UIListItemBase
{
    /// <summary>
    /// Also serves as the flag for FindCtrl; while it is null nothing has been looked up yet.
    /// </summary>
    private UILabel Label_name;
    private UISprite[] spriteMedals;
    private GameObject Mark;

    /// <summary>
    /// Hands this item and its Proxy to ListItemBindingRegistry so that actions registered for the
    /// owning list, such as the one set up in UIChapterRoot.OnPostInit, can apply to it.
    /// </summary>
    protected override void OnBindProxy(ListItemProxy proxy)
    {
        ListItemBindingRegistry.Instance().ApplyItemActions(Proxy, this);
    }

    /// <summary>
    /// Runs the lookups once per instance; later calls skip them because Label_name is then set. A
    /// missing child path makes the chained GetComponent call throw, so the prefab must contain
    /// every path named here.
    /// </summary>
    private void FindCtrl()
    {
        if (Label_name == null)
        {
            Label_name = transform.Find("Button/Label").GetComponent<UILabel>();
            // Slots 0 and 1 are the small medals and slot 2 the big one; ShowBadgeIcon gives index
            // 2 its own elite sprite, so this order matters.
            spriteMedals = new UISprite[3];
            spriteMedals[0] = transform.Find("ctrlgroup_medals/Sprite_medalSmall1").GetComponent<UISprite>();
            spriteMedals[1] = transform.Find("ctrlgroup_medals/Sprite_medalSmall2").GetComponent<UISprite>();
            spriteMedals[2] = transform.Find("ctrlgroup_medals/Sprite_medalBig").GetComponent<UISprite>();
            Mark = transform.Find("selectedMark").gameObject;

            // Only the Button child reacts to clicks, not the whole row.
            UIEventListener.Get(transform.Find("Button").gameObject).onClick = OnClickMe;
        }
    }

    /// <summary>
    /// Reads the entry from Proxy at click time, so a reused item acts on whatever entry it
    /// currently shows; data of any other type is ignored.
    /// </summary>
    private void OnClickMe(GameObject go)
    {
        ChapterController.SubchapterEntry data = Proxy.GetItemData() as ChapterController.SubchapterEntry;
        if (data != null)
        {
            ChapterController controller = UIControllerManager.GetUIController<ChapterController>("UIChapterController");
            controller.SetSubchapterOpen(data.Id);
        }
    }

    protected override void OnUpdateItem(ListItemData Data)
    {
        FindCtrl();

        ChapterController.SubchapterEntry data = Data as ChapterController.SubchapterEntry;
        if (data != null)
        {
            // For example, Summary "1-3" and Name "Intro" give the label "1-3 Intro".
            Label_name.text = data.Summary + " " + data.Name;
            UIChapterRoot.ShowBadgeIcon(spriteMedals, data.Badges);

            // Set on every update in both directions, so a recycled item never keeps an old mark.
            if (data.IsPendingPlay) { Mark.SetActive(true); }
            else { Mark.SetActive(false); }

            // Locked entries ask the proxy to switch to the locked prefab; UpdateSubStageList
            // already adds locked entries with that type, and nothing here switches back.
            if (!data.IsUnlocked) { Proxy.TrySetPrefabName("item_levelSmallLocked"); }
        }
    }
}

/// <summary>
/// Tab of the subchapter index strip: shows the part of the summary after the first dash and is
/// checked only while its entry is the controller's current subchapter.
/// </summary>
public class UISubchapterIndexItem : UIListItemBase
{
    private UILabel Label_name;
    private UICheckbox check;

    private void FindCtrl()
    {
        if (Label_name == null)
        {
            Label_name = transform.Find("Checkbox/Label").GetComponent<UILabel>();
            check = transform.Find("Checkbox").GetComponent<UICheckbox>();

            // Both the item root and the checkbox route to the same handler, so a click on either
            // opens the subchapter.
            UIEventListener.Get(this.gameObject).onClick = OnClickIndex;
            UIEventListener.Get(check.gameObject).onClick = OnClickIndex;
        }
    }

    private void OnClickIndex(GameObject go)
    {
        ChapterController.SubchapterEntry data = Proxy.GetItemData() as ChapterController.SubchapterEntry;
        if (data != null)
        {
            ChapterController controller = UIControllerManager.GetUIController<ChapterController>("UIChapterController");
            controller.SetSubchapterOpen(data.Id);
        }
    }

    protected override void OnUpdateItem(ListItemData Data)
    {
        FindCtrl();

        ChapterController.SubchapterEntry data = Data as ChapterController.SubchapterEntry;
        if (data != null)
        {
            ChapterController controller = UIControllerManager.GetUIController<ChapterController>("UIChapterController");

            // IndexOf returns -1 when there is no dash, so Substring(0) keeps the whole summary;
            // "1-3" becomes "3".
            Label_name.text = data.Summary.Substring(data.Summary.IndexOf("-") + 1);
            // Exactly the tab whose Id equals CurrentSubchapter is checked; every other tab calls
            // Reset, so a tab checked earlier does not stay checked after the selection moves.
            if ((controller != null) && (controller.CurrentSubchapter() == data.Id))
            {
                check.isChecked = true;
            }
            else
            {
                check.Reset();
            }
        }
    }
}

/// <summary>
/// Large song card of the subchapter dialog: lock overlay, song details, difficulty stars, badges
/// and a cover image loaded through TextureLoader.
/// </summary>
public class UISubchapterBigItem : UIListItemBase
{
    private GameObject lockMark;
    private UISprite[] spriteStars;
    private UISprite[] spriteMedals;
    private UILabel labelBPM;
    private UILabel labelTitle;
    private UILabel labelSongName;
    private UILabel labelSinger;
    private UILabel labelMode;
    private UITexture cover;

    /// <summary>
    /// Loader for the cover most recently requested; replaced on each update and used to drop
    /// results from older loads.
    /// </summary>
    private TextureLoader currentTexture = null;

    private void FindCtrl()
    {
        // lockMark doubles as the flag that the lookups are done.
        if (lockMark == null)
        {
            lockMark = transform.Find("ctrlgroup_locked").gameObject;

            // Fills indices 0 to 5 from the children Sprite_star1 to Sprite_star6.
            spriteStars = new UISprite[6];
            for (int i = 1; i <= spriteStars.Length; ++i)
            {
                spriteStars[i - 1] = transform.Find("ctrlgroup_songInfo/Sprite_star" + i).GetComponent<UISprite>();
            }

            spriteMedals = new UISprite[3];
            spriteMedals[0] = transform.Find("ctrlgroup_medals/Sprite_medalSmall1").GetComponent<UISprite>();
            spriteMedals[1] = transform.Find("ctrlgroup_medals/Sprite_medalSmall2").GetComponent<UISprite>();
            spriteMedals[2] = transform.Find("ctrlgroup_medals/Sprite_medalBig").GetComponent<UISprite>();

            labelBPM = transform.Find("ctrlgroup_songInfo/Label_bPM").GetComponent<UILabel>();

            labelSongName = transform.Find("ctrlgroup_songInfo/Label_songName").GetComponent<UILabel>();
            // Looked up with GetComponentNull, so a prefab without this label is allowed;
            // OnUpdateItem checks it for null.
            labelTitle = transform.GetComponentNull<UILabel>("Label_levelTitle");
            labelSinger = transform.Find("ctrlgroup_songInfo/Label_songSinger").GetComponent<UILabel>();
            labelMode = transform.Find("ctrlgroup_songInfo/Label_mode").GetComponent<UILabel>();

            cover = transform.Find("ctrlgroup_songInfo/Texture_musicCover").GetComponent<UITexture>();

            UIEventListener.Get(transform.Find("Button_checkAward").gameObject).onClick = OnClickCheckAward;
            UIEventListener.Get(transform.Find("Button_levelRequirement").gameObject).onClick = OnClickCheckCondition;
        }
    }

    /// <summary>
    /// Parent.Controller is set to the UIChapterRoot only for _listSubChapterBig in OnPostInit;
    /// under any other controller the cast gives null and the click does nothing.
    /// </summary>
    private void OnClickCheckAward(GameObject go)
    {
        UIChapterRoot root = Parent.Controller as UIChapterRoot;
        if (root != null) { root.ShowAwardDlg(); }
    }

    private void OnClickCheckCondition(GameObject go)
    {
        UIChapterRoot root = Parent.Controller as UIChapterRoot;
        if (root != null) { root.ShowSubchapterCondition(); }
    }

    protected override void OnUpdateItem(ListItemData d)
    {
        FindCtrl();

        ChapterController.SubchapterEntry Data = d as ChapterController.SubchapterEntry;
        // Skips updates while the proxy reports a negative index.
        if (Data != null && Proxy.GetItemIndex() >= 0)
        {
            if (Data.IsUnlocked) { lockMark.SetActive(false); }
            else { lockMark.SetActive(true); }

            labelSongName.text = Data.MusicName;
            labelSinger.text = Data.Artist;
            labelBPM.text = Data.Bpm;
            labelMode.text = Data.GameModeName;
            if (labelTitle != null) { labelTitle.text = Data.Summary + " " + Data.Name; }
            UIChapterRoot.ShowBadgeIcon(spriteMedals, Data.Badges);

            // Fills stars by difficulty: Difficulty 4 gives indices 0 to 3 the first sprite name
            // and 4 and 5 the second; 0 or less leaves all six on the second, 6 or more fills all
            // six.
            for (int i = 0; i < spriteStars.Length; ++i)
            {
                if (i < Data.Difficulty) { spriteStars[i].spriteName = "common_sprite_a100"; }
                else { spriteStars[i].spriteName = "common_sprite_a99"; }
            }

            // Releases the previous loader before starting a new one; the lambda captures tex, so
            // if the item is updated again before an earlier load finishes, that load's check
            // fails and it does not overwrite the newer cover.
            if (currentTexture != null) { currentTexture.Release(); }
            currentTexture = new TextureLoader(Data.Icon); TextureLoader tex = currentTexture;
            tex.ApplyWhenReady(cover, () => (tex == currentTexture));
        }
    }
}

/// <summary>
/// Row of the subchapter ranking: name, rank as sprite or number, score, gender sprite, a marker
/// for the local player and an avatar texture.
/// </summary>
public class UISubchapterRankItem : UIListItemBase
{
    private UILabel _labelName;
    private UILabel _labelRank;
    private UILabel _labelScore;
    private UISprite _spriteSex;
    private UISprite _squaroNornk;
    private UITexture _texture;

    /// <summary>
    /// Marker shown only on the row whose RoleId equals the local player's id.
    /// </summary>
    private GameObject _current;

    private void FindCtrl()
    {
        if (_labelName == null)
        {
            _labelName = transform.Find("Label_name").GetComponent<UILabel>();
            _labelRank = transform.Find("Label_rank").GetComponent<UILabel>();
            _labelScore = transform.Find("Label_score").GetComponent<UILabel>();
            _spriteSex = transform.Find("Sprite_sex").GetComponent<UISprite>();

            _current = transform.Find("Sprite (common_sprite_a157)").gameObject;

            _squaroNornk = transform.Find("Sprite_rank").GetComponent<UISprite>();
            _texture = transform.GetComponentNull<UITexture>("Texture_headImage");

            UIEventListener.Get(transform.Find("Button").gameObject).onClick = OnClickPlayer;
        }
    }

    /// <summary>
    /// Passes the row's role id, gender and name to the controller's player menu.
    /// </summary>
    private void OnClickPlayer(GameObject go)
    {
        ChapterController.RankEntry data = Proxy.GetItemData() as ChapterController.RankEntry;
        if (data != null)
        {
            ChapterController controller = UIControllerManager.GetUIController<ChapterController>("UIChapterController");
            controller.ShowPlayerMenu(data.RoleId, data.Gender, data.RoleName);
        }        
    }

    protected override void OnUpdateItem(ListItemData d)
    {
        FindCtrl();

        ChapterController.RankEntry data = d as ChapterController.RankEntry;
        if (data != null)
        {          
            _labelName.text = data.RoleName;

            // Ranks up to 4 use a sprite whose name is built from the rank, e.g. rank 2 gives
            // "common_sprite_a52", and hide the number; higher ranks show the number and hide the
            // sprite. A rank of 0 or below also takes the sprite branch.
            if (data.Rank <= 4)
            {
                _squaroNornk.spriteName = "common_sprite_a5" + data.Rank;
                _squaroNornk.gameObject.SetActive(true);
                _labelRank.gameObject.SetActive(false);
            }
            else
            {
                _labelRank.text = data.Rank.ToString();
                _squaroNornk.gameObject.SetActive(false);
                _labelRank.gameObject.SetActive(true);
            }

            _labelScore.text = data.Score.ToString();
            // Any gender other than Female gets the second sprite.
            _spriteSex.spriteName = data.Gender == Gender.Female ? "common_waitHall_sprite_a81" : "common_waitHall_sprite_a82";

            if (data.RoleId == LocalPlayer.GetInstance().GetId())
            {
                _current.SetActive(true);
            }
            else
            {
                _current.SetActive(false);
            }

            // A missing avatar is hidden by alpha 0 rather than by deactivating the widget, so the
            // texture set by an earlier update stays assigned.
            if (data.Avatar == null)
            {
                _texture.alpha = 0;
            }
            else
            {
                // Clears any material and sets a shader before assigning the avatar, so the
                // texture draws with that shader instead of a material left on the widget.
                _texture.material = null;
                _texture.shader = Shader.Find("Unlit/Transparent Colored");
                _texture.mainTexture = data.Avatar;
                _texture.alpha = 1;
            }
        }
    }
}

/// <summary>
/// Row of the provocation list: shows the record's content, date and time; accepting starts the
/// subchapter with the same call as the multiplayer start button.
/// </summary>
public class UIProvocateItem : UIListItemBase
{
    private UILabel _labelDate;
    private UILabel _labelName;
    private UILabel _labelTime;

    private void FindCtrl()
    {
        if (_labelDate == null)
        {
            _labelDate = transform.Find("Label_date").GetComponent<UILabel>();
            _labelTime = transform.Find("Label_time").GetComponent<UILabel>();
            _labelName = transform.Find("Label_playerName").GetComponent<UILabel>();

            UIEventListener.Get(transform.Find("Button_accept").gameObject).onClick = OnClickAccept;
        }
    }

    private void OnClickAccept(GameObject go)
    {
        if (Proxy != null)
        {
            ChapterController controller = UIControllerManager.GetUIController<ChapterController>("UIChapterController");
            controller.StartSubchapter(true);
        }
    }

    /// <summary>
    /// Unlike the other items, FindCtrl runs only when the data has the expected type.
    /// </summary>
    protected override void OnUpdateItem(ListItemData d)
    {
        ChapterController.ProvocateRecord data = d as ChapterController.ProvocateRecord;
        if (data != null)
        {
            FindCtrl();

            _labelName.text = data.Content;
            // Date and time are split over two labels and use the current culture's short formats.
            _labelDate.text = data.Time.ToShortDateString();
            _labelTime.text = data.Time.ToShortTimeString();
        }
    }
}

/// <summary>
/// Modal dialog listing the controller's provocation records with a count label; rebuilt each time
/// it is shown.
/// </summary>
public class UIChapterProvocateDlg : MBDlgBase
{
    private ChapterController _controller = null;
    private UILabel _labelNumber = null;
    private UIListView _listProvocate = null;

    /// <summary>
    /// Binds the list's item type and caches the controller that RefreshProvocateList reads;
    /// OnShowDialog needs these to be set first.
    /// </summary>
    protected override void OnPostInit()
    {
        _listProvocate = GetDlgItem<UIListView>("list_provocation");
        _listProvocate.SetPrefabType<UIProvocateItem>("item_provocation");
        _listProvocate.DefaultItemType = "item_provocation";

        _labelNumber = GetDlgItem<UILabel>("Label_number");

        _controller = UIControllerManager.GetUIController<ChapterController>("UIChapterController");
    }

    protected override void OnShowDialog()
    {
        RefreshProvocateList();
    }

    /// <summary>
    /// Rebuilds the whole list from ProvocateEntries; three records give the label "X3". Also
    /// called by UIChapterRoot.UpdateProvocateList while the dialog is visible.
    /// </summary>
    public void RefreshProvocateList()
    {
        _labelNumber.text = "X" + _controller.ProvocateEntries().Count;

        _listProvocate.RemoveAll();
        foreach (ChapterController.ProvocateRecord data in _controller.ProvocateEntries())
        {
            _listProvocate.AddItem(data);
        }
    }
}

/// <summary>
/// Root of the chapter screen: owns the dialogs and list views, switches between the chapter view
/// and the subchapter view and refreshes them from ChapterController.
/// </summary>
public class UIChapterRoot : MBRootBase
{
    GameObject _goBtnMultiplayer;
    GameObject _goBtnSinglePlayer;
    GameObject _goBtnProvocate;
    /// <summary>
    /// Exactly three requirement labels, filled by index in UpdateCurrentAwardCondition.
    /// </summary>
    UILabel[] _labelConditions = new UILabel[3];
    /// <summary>
    /// Badge sprite rows for the requirement dialog; OnPostInit adds rows of 1, 2 and 3 sprites, so
    /// row i has i + 1 sprites and matches requirement label i.
    /// </summary>
    List<UISprite[]> _spritesBadgesInCondition = new List<UISprite[]>();

    /// <summary>
    /// Completion effect under the progress bar; stays null when that child is missing.
    /// </summary>
    GameObject _goPerfectGfx;

    UILabel _labelProvocateNumber;

    UILabel _labelNormalBadge;
    UILabel _labelEliteBadge;
    UILabel _labelEnergyCount;
    UILabel _labelMaxEnergyCount;
    UILabel _labelTotalScore;

    UISlider _sliderProgress;
    UILabel _labelChapterName;
    UILabel _labelChapterPercentage;
    /// <summary>
    /// Energy cost labels on the multiplayer and single player buttons, in that order; either entry
    /// may be null.
    /// </summary>
    UILabel[] _labelEnergyNeeded;

    MBDlgBase _dlgCondition;
    MBDlgBase _dlgCommon;
    MBDlgBase _dlgChapter;
    MBDlgBase _dlgSubchapter;
    UIEnergyFillDlg _dlgAddEnergy;
    UIChapterShowAwardDlg _dlgSubchapterAward;
    UIChapterProvocateDlg _dlgProvocate;

    UIListView _listChapter;
    UIListView _listSubChapterIndex;
    UIListView _listSubChapter;
    UIListView _listRank;
    UIListView _listSubChapterBig;

    /// <summary>
    /// Null until OnPostInit; most button handlers check it because they are wired before it is
    /// set.
    /// </summary>
    private ChapterController _controller;

    /// <summary>
    /// Creates every dialog; OnPostInit reads widgets from these dialogs, so it must run after
    /// this.
    /// </summary>
    protected override void OnPreInit()
    {
        // create and add dialogs
        _dlgChapter = CreateDialog<MBDlgBase>("dialog_chapters").GetComponent<MBDlgBase>();
        _dlgCommon = CreateDialog<MBDlgBase>("dialog_common").GetComponent<MBDlgBase>();
        // Only the common dialog receives back button messages; its EventBackButton handler is set
        // in _RegisterEvent.
        _dlgCommon.RecieveBackButtonMessage = true;
        _dlgCondition = CreateDialog<MBDlgBase>("dialog_levelRequirement").GetComponent<MBDlgBase>();
        _dlgSubchapter = CreateDialog<MBDlgBase>("dialog_levels").GetComponent<MBDlgBase>();
        _dlgSubchapterAward = CreateDialog<UIChapterShowAwardDlg>("dialog_levelAward").GetComponent<UIChapterShowAwardDlg>();
        _dlgProvocate = CreateDialog<UIChapterProvocateDlg>("dialog_provocate").GetComponent<UIChapterProvocateDlg>();
        // Shop dialog
        _dlgAddEnergy = CreateDialog<UIEnergyFillDlg>("dialog_energyRefill").GetComponent<UIEnergyFillDlg>();

        // The badge shop dialog is created here but not kept in a field.
        CreateDialog<UIChapterBadgeShopDlg>("dialog_medalShop");
    }

    /// <summary>
    /// Looks up list views and labels in the dialogs, sets item prefab types, wires events, binds
    /// to the controller and fills the lists.
    /// </summary>
    protected override void OnPostInit()
    {
        // rank list
        _listRank = _dlgSubchapter.GetDlgItem<UIListView>("list_levelRank");
        _listRank.SetPrefabType<UISubchapterRankItem>("item_levelRank");
        _listRank.DefaultItemType = "item_levelRank";

        // chapter list
        _listChapter = _dlgChapter.GetDlgItem<UIListView>("list_cd");
        _listChapter.SetPrefabType<UIChapterItem>("item_cd");
        _listChapter.DefaultItemType = "item_cd";
        // When the chapter list settles on an item, that item's StageEntry Id becomes the
        // controller's chapter; the cast holds because UpdateStageList adds only StageEntry data.
        _listChapter.onSpringFinished = delegate {
            if (_controller != null)
            {
                _controller.SetChapter(((ChapterController.StageEntry)_listChapter.CurrentSelectedItem.GetItemData()).Id);
            }
        };

        // subchapter list
        _listSubChapter = _dlgChapter.GetDlgItem<UIListView>("listDynamic_levelSmall");
        _listSubChapter.SetPrefabType<UISubchapterItem>("item_levelSmall");
        // Locked subchapters use their own prefab; UpdateSubStageList chooses the type per entry.
        _listSubChapter.SetPrefabType<UISubchapterLockItem>("item_levelSmallLocked");
        _listSubChapter.DefaultItemType = "item_levelSmall";

        // Registers the small subchapter list with ListItemBindingRegistry under the key
        // "CareerSubchapterListSmall"; UpdateSubStageList calls ReleaseListView on it after each
        // rebuild.
        ListItemBindingRegistry.Instance().RegisterBinding(
            "CareerSubchapterListSmall",
            _listSubChapter,
            (lst, type, id) => { if(type != Metadata.PlayerGuideStep.ListItemGlitter.SeachType.Id) return lst.GetItems()[0].GetItemIndex() == id; var subchap = lst as ChapterController.SubchapterEntry; return subchap.Id == id; },
            null,
            null
        );

        _listSubChapterIndex = _dlgSubchapter.GetDlgItem<UIListView>("list_selectBar");
        _listSubChapterIndex.SetPrefabType<UISubchapterIndexItem>("item_block");
        _listSubChapterIndex.DefaultItemType = "item_block";

        _listSubChapterBig = _dlgSubchapter.GetDlgItem<UIListView>("list_songs"); //big view
        _listSubChapterBig.SetPrefabType<UISubchapterBigItem>("item_song");
        _listSubChapterBig.DefaultItemType = "item_song";
        // Lets UISubchapterBigItem reach this root through Parent.Controller for the award and
        // requirement buttons.
        _listSubChapterBig.Controller = this;
        // When the song card list settles, the card's subchapter becomes the controller's current
        // subchapter.
        _listSubChapterBig.onSpringFinished = delegate {
            if (_controller != null)
            {
                _controller.SetSubchapter(((ChapterController.SubchapterEntry)_listSubChapterBig.CurrentSelectedItem.GetItemData()).Id);
            }
        };

        // badge
        _labelConditions[0] = _dlgCondition.GetDlgItem<UILabel>("Label_requirement1");
        _labelConditions[1] = _dlgCondition.GetDlgItem<UILabel>("Label_requirement2");
        _labelConditions[2] = _dlgCondition.GetDlgItem<UILabel>("Label_requirement3");
        // Rows of 1, 2 and 3 sprites; in the third row the last sprite is the big badge, matching
        // the index 2 rule in ShowBadgeIcon.
        _spritesBadgesInCondition.Add(new UISprite[]{_dlgCondition.GetDlgItem<UISprite>("Sprite (common_sprite_a161)")});
        _spritesBadgesInCondition.Add(new UISprite[]{_dlgCondition.GetDlgItem<UISprite>("Sprite (common_sprite_a161)2"),_dlgCondition.GetDlgItem<UISprite>("Sprite (common_sprite_a161)3")});
        _spritesBadgesInCondition.Add(new UISprite[]{_dlgCondition.GetDlgItem<UISprite>("Sprite (common_sprite_a161)4"),_dlgCondition.GetDlgItem<UISprite>("Sprite (common_sprite_a161)5"),_dlgCondition.GetDlgItem<UISprite>("Sprite (common_sprite_a159)")});

        _labelNormalBadge = _dlgCommon.GetDlgItem<UILabel>("ctrlgroup_myMedals/Label_medalSmallAmount");
        _labelEliteBadge = _dlgCommon.GetDlgItem<UILabel>("ctrlgroup_myMedals/Label_medalBigAmount");

        _labelEnergyCount = _dlgCommon.GetDlgItem<UILabel>("ctrlgroup_HP/Label");
        _labelMaxEnergyCount = _dlgCommon.GetDlgItem<UILabel>("ctrlgroup_HP/Label_totalHp");
        _labelTotalScore = _dlgCommon.GetDlgItem<UILabel>("ctrlgroup_totalScore/Label_totalScore");

        _goBtnProvocate = _dlgSubchapter.GetDlgItem("Button_provocation");
        _labelProvocateNumber = _goBtnProvocate.transform.Find("Label_number").GetComponent<UILabel>();

        _labelChapterName = _dlgChapter.GetDlgItem<UILabel>("Label_title");
        _sliderProgress = _dlgChapter.GetDlgItem<UISlider>("progress/Progress Bar");
        // Initialised before UpdateCurrentChapterInfo assigns sliderValue.
        _sliderProgress.Init();
        _labelChapterPercentage = _dlgChapter.GetDlgItem<UILabel>("progress/Label_completeRate");

        _goBtnMultiplayer  = _dlgSubchapter.GetDlgItem("Button_startMulti");
        _goBtnSinglePlayer = _dlgSubchapter.GetDlgItem("Button_startSingle");
        // Both labels are fetched with GetComponentNull, so the energy cost loop in
        // UpdateCurrentSubchapterInfo skips missing ones.
        _labelEnergyNeeded = new UILabel[]{ExtendedGameObject.GetComponentNull<UILabel>(_goBtnMultiplayer.transform, "Label_engergyCost"), ExtendedGameObject.GetComponentNull<UILabel>(_goBtnSinglePlayer.transform, "Label_engergyCost")};

        // Path lookup from this root; when it fails _goPerfectGfx stays null and
        // UpdateCurrentChapterInfo skips the effect.
        Transform perfectGfxTrans = gameObject.transform.Find("dialog_chapters/subdialog_chapters/progress/Progress Bar/P_ui_finish");

        if(perfectGfxTrans != null)
            _goPerfectGfx = perfectGfxTrans.gameObject;
        else
            _goPerfectGfx = null;

        // Events are wired before the controller is fetched, then the root registers with the
        // controller; the list fills come last because they read from _controller.
        _RegisterEvent();
        _controller = UIControllerManager.GetUIController<ChapterController>("UIChapterController");
        _controller.SetChapterRoot(this);

        UpdateStageList();
        UpdateSubStageList();
        UpdateRankList();
    }

    /// <summary>
    /// Wires every button of the three dialogs to controller calls or view switches.
    /// </summary>
    void _RegisterEvent()
    {
        _dlgSubchapter.GetEventHandler("Button_startMulti").onClick = delegate(GameObject go) {
            if (_controller != null)
            {
                _controller.StartSubchapter(true);
            }
        };
        _dlgSubchapter.GetEventHandler("Button_startSingle").onClick = delegate(GameObject go) {
            if (_controller != null)
            {
                _controller.StartSubchapter(false);
            }
        };
        _dlgSubchapter.GetEventHandler("Button_goTop").onClick = delegate(GameObject go) {
            if (_controller != null)
            {
                _controller.RequestRank(true);
            }
        };
        _dlgSubchapter.GetEventHandler("Button_myRank").onClick = delegate(GameObject go) {
            if (_controller != null)
            {
                _controller.RequestRank(false);
            }
        };
        UIEventListener.Get(_goBtnProvocate).onClick = delegate(GameObject go) {
            ShowProvocateList(true); // provocate
        };

        _dlgCommon.GetEventHandler("ctrlgroup_totalScore/Button_totalRank").onClick = delegate(GameObject go) {
            if (_controller != null)
            {
                _controller.OpenRank();
            }
        };
        _dlgCommon.GetEventHandler("ctrlgroup_HP/Button_addHP").onClick = delegate(GameObject go) {
            if (_controller != null)
            {
                _controller.ShowAddEnergy();
            }
        };
        // Steps one chapter left by list index; at index 0 nothing happens, and the right button
        // likewise stops at Length - 1.
        _dlgChapter.GetEventHandler("Button_left").onClick = delegate(GameObject go) {
            if(_listChapter.CurrentSelectedItem.GetItemIndex() > 0)
                _controller.SetChapter(((ChapterController.StageEntry)_listChapter[_listChapter.CurrentSelectedItem.GetItemIndex() - 1].GetItemData()).Id);
        };
        _dlgChapter.GetEventHandler("Button_right").onClick = delegate(GameObject go) {
            if(_listChapter.CurrentSelectedItem.GetItemIndex() < _listChapter.Length - 1)
                _controller.SetChapter(((ChapterController.StageEntry)_listChapter[_listChapter.CurrentSelectedItem.GetItemIndex() + 1].GetItemData()).Id);
        };
        // Subchapter arrows step through _listSubChapter; UpdateSubStageList fills the small,
        // index and big lists in one loop, so an index means the same entry in all three.
        _dlgSubchapter.GetEventHandler("Button_left").onClick = delegate(GameObject go) {
            if(_listSubChapter.CurrentSelectedItem.GetItemIndex() > 0)
                _controller.SetSubchapter(((ChapterController.SubchapterEntry)_listSubChapter[_listSubChapter.CurrentSelectedItem.GetItemIndex() - 1].GetItemData()).Id);
        };
        _dlgCommon.GetEventHandler("ctrlgroup_myMedals/Button_medalExchange").onClick = delegate(GameObject go) {
            if (_controller != null)
            {
                _controller.ShowBadgeShop();
            }
        };
        _dlgSubchapter.GetEventHandler("Button_right").onClick = delegate(GameObject go) {
            if(_listSubChapter.CurrentSelectedItem.GetItemIndex() < _listSubChapter.Length - 1)
                _controller.SetSubchapter(((ChapterController.SubchapterEntry)_listSubChapter[_listSubChapter.CurrentSelectedItem.GetItemIndex() + 1].GetItemData()).Id);
        };
        // Close steps back one level: from the subchapter view to the chapter view, and from the
        // chapter view to hiding both.
        _dlgCommon.GetEventHandler("Button_close").onClick = delegate(GameObject go) {
            if (IsShowSubchapter)
                ShowChapter(true);
            else if (IsShowChapter)
                ShowChapter(false);
        };

        // Back button follows the same rule as the close button and returns true whichever view
        // was open.
        _dlgCommon.EventBackButton = delegate(MBDlgBase dlg, object[] param) {
            if (IsShowSubchapter)
                ShowChapter(true);
            else if (IsShowChapter)
                ShowChapter(false);
            return true;
        };
    }

    // called by external
    public void ShowAwardDlg()
    {
        _dlgSubchapterAward.DoModal();
    }

    /// <summary>
    /// Switches dialogs only when their state differs; showing also hides the subchapter dialog and
    /// fires CloseSubchapter before OpenChapter. All three info blocks are refreshed whether
    /// showing or hiding.
    /// </summary>
    public void ShowChapter(bool show)
    {
        if (show != _dlgCommon.IsShow())
        {
            _dlgCommon.Show(show);
        }

        if (show != _dlgChapter.IsShow())
        {
            _dlgChapter.Show(show);
        }

        if (show)
        {
            PlayerGuideManager.Instance().TryTriggerEvent("CloseSubchapter");
            _dlgSubchapter.Show(false);
        }

        if(show)
            PlayerGuideManager.Instance().TryTriggerEvent("OpenChapter");
        else
            PlayerGuideManager.Instance().TryTriggerEvent("CloseChapter");

        UpdateCommonInfo();
        UpdateCurrentChapterInfo();
        UpdateCurrentSubchapterInfo();
    }

    /// <summary>
    /// Mirror of ShowChapter for the subchapter dialog: showing hides the chapter dialog and fires
    /// CloseChapter before OpenSubchapter.
    /// </summary>
    public void ShowSubchapter(bool show)
    {
        if (show != _dlgCommon.IsShow())
        {
            _dlgCommon.Show(show);
        }

        if (show != _dlgSubchapter.IsShow())
        {
            _dlgSubchapter.Show(show);
        }

        if (show)
        {
            PlayerGuideManager.Instance().TryTriggerEvent("CloseChapter");
            _dlgChapter.Show(false);
        }

        if(show)
            PlayerGuideManager.Instance().TryTriggerEvent("OpenSubchapter");
        else
            PlayerGuideManager.Instance().TryTriggerEvent("CloseSubchapter");

        UpdateCommonInfo();
        UpdateCurrentChapterInfo();
        UpdateCurrentSubchapterInfo();
    }

    /// <summary>
    /// Showing opens the dialog modally; hiding calls Show(false).
    /// </summary>
    public void ShowProvocateList(bool show)
    {
        if (show)
            _dlgProvocate.DoModal();
        else
            _dlgProvocate.Show(false);
    }

    /// <summary>
    /// Sets one sprite per slot from the badge at the same index; missing or null types count as
    /// None. With three sprites and types [Normal, Elite] the slots get a161, a162 and a163; Elite
    /// in slot 2 would give a159.
    /// </summary>
    public static void ShowBadgeIcon(UISprite[] sprites, Metadata.SubChapterTemplate.BadgeType[] types)
    {
        if (sprites == null) return;

        for (int i = 0; i < sprites.Length; ++i )
        {
            Metadata.SubChapterTemplate.BadgeType type = Metadata.SubChapterTemplate.BadgeType.None;
            if (types != null && types.Length > i)
                type = types[i];
            switch (type)
            {
            case Metadata.SubChapterTemplate.BadgeType.Elite:
                //if this is the last badge, it uses its own sprite
                if (i == 2)
                    sprites[i].spriteName = "common_sprite_a159";
                else
                    sprites[i].spriteName = "common_sprite_a162";
                break;
            case Metadata.SubChapterTemplate.BadgeType.Normal:
                sprites[i].spriteName = "common_sprite_a161";
                break;
            default:
                sprites[i].spriteName = "common_sprite_a163";
                break;
            }
        }
    }

    /// <summary>
    /// Rebuilds all three subchapter lists from one enumeration in the same order, releases the
    /// registry binding for the small list, then refreshes with a delayed selection.
    /// </summary>
    public void UpdateSubStageList()
    {
        _listSubChapter.RemoveAll();
        _listSubChapterBig.RemoveAll();
        _listSubChapterIndex.RemoveAll();

        foreach (ChapterController.SubchapterEntry subchapter in _controller.SubchapterEntries())
        {
            if (subchapter.IsUnlocked)
            {
                _listSubChapter.AddItem(subchapter);
            }
            else
            {
                // Locked entries are added with the locked prefab type; unlocked entries take the
                // default type.
                _listSubChapter.AddItem(subchapter, "item_levelSmallLocked");
            }

            _listSubChapterIndex.AddItem(subchapter);

            _listSubChapterBig.AddItem(subchapter);
        }

        ListItemBindingRegistry.Instance().ReleaseListView(_listSubChapter);

        UpdateCurrentSubchapterInfo(true);
    }

    public void UpdateStageList()
    {
        _listChapter.RemoveAll();

        foreach (ChapterController.StageEntry chapter in _controller.StageEntries())
        {
            _listChapter.AddItem(chapter);
        }
    }

    public void UpdateRankList()
    {
        _listRank.RemoveAll();
        foreach (ChapterController.RankEntry rankData in _controller.RankEntries())
        {
            _listRank.AddItem(rankData);
        }
    }

    /// <summary>
    /// Updates title and percentage, refreshes every chapter item and moves the selection to the
    /// item whose Id is the current chapter, assigning only when it differs.
    /// </summary>
    public void UpdateCurrentChapterInfo()
    {
        _labelChapterName.text = _controller.GetChapterTitle();
        _labelChapterPercentage.text = _controller.GetProgressPercent();

        foreach (ListItemProxy li in _listChapter)
        {
            li.RefreshItemUI();

            if ( ((ChapterController.StageEntry)li.GetItemData()).Id == _controller.CurrentChapter() &&
                 _listChapter.CurrentSelectedItem != li)
                _listChapter.CurrentSelectedItem = li;
        }

        _sliderProgress.sliderValue = _controller.GetProgressRatio();

        //show chapter completed gfx if needed
        if (_goPerfectGfx != null)
        {
            // The completion effect is active exactly while the controller reports the chapter
            // complete.
            NGUITools.SetActive(_goPerfectGfx, _controller.IsChapterComplete());
        }
    }

    /// <summary>
    /// A hidden provocation dialog is not refreshed here; it rebuilds its list in OnShowDialog when
    /// next shown.
    /// </summary>
    public void UpdateProvocateList()
    {
        if (_dlgProvocate != null && _dlgProvocate.IsShow())
        {
            _dlgProvocate.RefreshProvocateList();
        }
    }

    public void UpdateCurrentSubchapterInfo()
    {
        UpdateCurrentSubchapterInfo(false);
    }

    public void ShowAddEnergy()
    {
        _dlgAddEnergy.DoModal();
    }

    /// <summary>
    /// Timed display: refreshes the requirement texts, then shows the dialog without its close
    /// button for the given number of seconds.
    /// </summary>
    public void ShowSubchapterCondition(float time)
    {
        UpdateCurrentAwardCondition();

        StartCoroutine(_CoShowSubchapterCondition(time));
    }

    /// <summary>
    /// Manual display: modal, with the close button enabled.
    /// </summary>
    public void ShowSubchapterCondition()
    {
        _dlgCondition.DoModal();
        NGUITools.SetActive(_dlgCondition.GetDlgItem("Button_close"), true);
    }

    public void RestartEnergyCountDown()
    {
        _dlgAddEnergy.RefreshAndRestart();
    }

    /// <summary>
    /// Hides the dialog when the wait ends, even if the modal version was opened in the meantime.
    /// </summary>
    IEnumerator _CoShowSubchapterCondition(float time)
    {
        _dlgCondition.Show(true);
        NGUITools.SetActive(_dlgCondition.GetDlgItem("Button_close"), false);
        yield return new WaitForSeconds(time);
        // hide
        _dlgCondition.Show(false);
    }

    /// <summary>
    /// Fills requirement i from GetBadges(i, …), which returns the badge types and the text through
    /// its out parameter; the Count check skips rows that have no sprite array.
    /// </summary>
    void UpdateCurrentAwardCondition()
    {
        for (int i = 0; i < _labelConditions.Length; ++i)
        {
            string conditionText = string.Empty;
            Metadata.SubChapterTemplate.BadgeType[] badgeTypes = _controller.GetBadges(i, out conditionText);
            _labelConditions[i].text = conditionText;
            if (_spritesBadgesInCondition.Count > i)
                ShowBadgeIcon(_spritesBadgesInCondition[i], badgeTypes);
        }
    }

    public void UpdateSubchapterInfoByExternal()
    {
        UpdateCurrentSubchapterInfo(false);
    }

    /// <summary>
    /// delaySelect true passes a delay of 2 to SetSelectItemDelay, false passes 0;
    /// UpdateSubStageList uses true after rebuilding.
    /// </summary>
    private void UpdateCurrentSubchapterInfo(bool delaySelect)
    {
        int selectDelay = delaySelect ? 2 : 0;

        ListItemProxy firstMatchedDataItem = null;
        // update view
        foreach (ListItemProxy li in _listSubChapter)
        {
            // Takes the first item, then any item whose Id equals the current subchapter: with IDs
            // 5, 6, 7 and current 6 it picks 6; with current 9 it falls back to 5.
            if (firstMatchedDataItem == null || _controller.CurrentSubchapter() == ((ChapterController.SubchapterEntry)li.GetItemData()).Id)
                firstMatchedDataItem = li;
            li.RefreshItemUI();
        }

        foreach (ListItemProxy li in _listSubChapterIndex)
        {
            li.RefreshItemUI();
        }

        foreach (ListItemProxy li in _listSubChapterBig)
        {
            if (_controller.CurrentSubchapter() == ((ChapterController.SubchapterEntry)li.GetItemData()).Id)
            {
                // The big list selects only a matching card; when no Id matches, its selection is
                // left as it was.
                _listSubChapterBig.SetSelectItemDelay(selectDelay, li);
            }
            li.RefreshItemUI();
        }

        if (firstMatchedDataItem != null)
        {
            _listSubChapter.SetSelectItemDelay(selectDelay, firstMatchedDataItem);
        }

        // set "play" button state
        UIHelper.SetBackgroundActive(_goBtnMultiplayer, _controller.IsMultiplayerAvailable());
        UIHelper.SetBackgroundActive(_goBtnSinglePlayer, _controller.CanEnterSubchapter());

        UpdateCurrentAwardCondition();

        // update energy needed
        for (int i = 0; i < _labelEnergyNeeded.Length; ++i)
        {
            if (_labelEnergyNeeded[i] != null)
                _labelEnergyNeeded[i].text = _controller.GetEnergyCost().ToString();
        }

        // show provocate button
        if (_controller.GetStageCount() > 0)
        {
            _goBtnProvocate.SetActive(true);
            _labelProvocateNumber.text = "X" + _controller.GetStageCount().ToString();
        }
        else
        {
            _goBtnProvocate.SetActive(false);
        }
    }

    /// <summary>
    /// Copies controller values into the common dialog labels; the badge counts get an "X" prefix,
    /// e.g. 5 normal badges give "X5".
    /// </summary>
    public void UpdateCommonInfo()
    {
        _labelNormalBadge.text = "X" + _controller.GetBadgeCount(Metadata.SubChapterTemplate.BadgeType.Normal).ToString();
        _labelEliteBadge.text = "X" + _controller.GetBadgeCount(Metadata.SubChapterTemplate.BadgeType.Elite).ToString();
        _labelEnergyCount.text = _controller.GetRequiredCount().ToString();
        _labelMaxEnergyCount.text = _controller.GetRemainingEnergy().ToString();
        _labelTotalScore.text = _controller.GetCountdown().ToString();
    }

    /// <summary>
    /// Reads dialog visibility; the close and back handlers use it to choose which view to leave.
    /// </summary>
    public bool IsShowSubchapter
    {
        get { return _dlgSubchapter.IsShow(); }
    }
    public bool IsShowChapter
    {
        get { return _dlgChapter.IsShow(); }
    }
}
