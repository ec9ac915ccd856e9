using System;
using UnityEngine;
using Metadata;
using DanceGame;
using ActivityControllers;
using ListItems;
using Gameplay;
using App.Layout;

public class UISubchapterItem : UIListItemBase
{
    private UILabel Label_name;
    private UISprite[] spriteMedals;
    private GameObject Mark;

    protected override void OnBindProxy(ListItemProxy proxy)
    {
        ListItemBindingRegistry.Instance().ApplyItemActions(Proxy, this);
    }

    private void FindCtrl()
    {
        // Controls are looked up once per instance; Label_name being null is the only signal that
        // lookup has not run yet.
        if (Label_name == null)
        {
            Label_name = transform.Find("Button/Label").GetComponent<UILabel>();
            spriteMedals = new UISprite[3];
            spriteMedals[0] = transform.Find("ctrlgroup_medals/Sprite_medalSmall1").GetComponent<UISprite>();
            spriteMedals[1] = transform.Find("ctrlgroup_medals/Sprite_medalSmall2").GetComponent<UISprite>();
            spriteMedals[2] = transform.Find("ctrlgroup_medals/Sprite_medalBig").GetComponent<UISprite>();
            Mark = transform.Find("selectedMark").gameObject;

            UIEventListener.Get(transform.Find("Button").gameObject).onClick = OnClickMe;
        }
    }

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
            Label_name.text = data.Summary + " " + data.Name;
            UIChapterRoot.ShowBadgeIcon(spriteMedals, data.Badges);

            if (data.IsPendingPlay) { Mark.SetActive(true); }
            else { Mark.SetActive(false); }

            // A locked level switches this entry to the locked prefab; the proxy decides whether
            // the swap applies, so the name, medals and mark set above still reflect the data.
            if (!data.IsUnlocked) { Proxy.TrySetPrefabName("item_levelSmallLocked"); }
        }
    }
}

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

            // Both the entry itself and its checkbox open the subchapter, so a click on either
            // opens it.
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

            // Shows only the text after the first "-"; with no "-" IndexOf returns -1, so the
            // whole summary is shown. A null summary would throw here.
            Label_name.text = data.Summary.Substring(data.Summary.IndexOf("-") + 1);
            // Only the entry whose Id matches the current subchapter is checked; every other
            // recycled entry is reset, so a stale check does not carry over when entries are
            // reused.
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

    private TextureLoader currentTexture = null;

    private void FindCtrl()
    {
        if (lockMark == null)
        {
            lockMark = transform.Find("ctrlgroup_locked").gameObject;

            // Expects children Sprite_star1 through Sprite_star6; a missing one makes Find return
            // null and GetComponent throw.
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
            // The title label may be absent from the prefab; unlike the others it is fetched
            // without a Find that would throw.
            labelTitle = transform.GetComponentNull<UILabel>("Label_levelTitle") as UILabel;
            labelSinger = transform.Find("ctrlgroup_songInfo/Label_songSinger").GetComponent<UILabel>();
            labelMode = transform.Find("ctrlgroup_songInfo/Label_mode").GetComponent<UILabel>();

            cover = transform.Find("ctrlgroup_songInfo/Texture_musicCover").GetComponent<UITexture>();

            UIEventListener.Get(transform.Find("Button_checkAward").gameObject).onClick = OnClickCheckAward;
            UIEventListener.Get(transform.Find("Button_levelRequirement").gameObject).onClick = OnClickCheckCondition;
        }
    }

    private void OnClickCheckAward(GameObject go)
    {
        // The award and condition buttons only act when the parent list belongs to a
        // UIChapterRoot; otherwise the click does nothing.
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
        // Entries with a negative index are skipped entirely, leaving their controls as they were.
        if (Data != null && Proxy.GetItemIndex() >= 0)
        {
            if (Data.IsUnlocked) { lockMark.SetActive(false); }
            else { lockMark.SetActive(true); }

            labelSongName.text = Data.MusicName;
            labelSinger.text = Data.Artist;
            labelBPM.text = Data.Bpm;
            labelMode.text = Data.GameModeName;
            labelTitle.text = Data.Summary + " " + Data.Name;
            UIChapterRoot.ShowBadgeIcon(spriteMedals, Data.Badges);

            // Fills stars up to Difficulty with the lit sprite and the rest with the unlit one;
            // e.g. Difficulty 4 lights stars 1–4 and dims 5–6. Values above 6 light all six, zero
            // or less lights none.
            for (int i = 0; i < spriteStars.Length; ++i)
            {
                if (i < Data.Difficulty) { spriteStars[i].spriteName = "common_sprite_a100"; }
                else { spriteStars[i].spriteName = "common_sprite_a99"; }
            }

            // Each rebind releases the previous loader before creating a new one, so a recycled
            // entry never holds more than one cover loader at a time.
            if (currentTexture != null) { currentTexture.Release(); }
            currentTexture = new TextureLoader(Data.Icon); TextureLoader tex = currentTexture;
            // The predicate captures the local loader and compares it to the field, so a load that
            // finishes after the entry was rebound to another level is not applied to the cover.
            tex.ApplyWhenReady(cover, () => (tex == currentTexture));
        }
    }
}

public class UISubchapterRankItem : UIListItemBase
{
    private UILabel _labelName;
    private UILabel _labelRank;
    private UILabel _labelScore;
    private UISprite _spriteSex;
    private UISprite _squaroNornk;
    private UITexture _texture;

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

            // Ranks up to 4 use a sprite whose name ends in the rank, e.g. rank 3 gives
            // "common_sprite_a53"; higher ranks fall back to the numeric label. Only one of the
            // two is ever active.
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
            _spriteSex.spriteName = data.Gender == Gender.Female ? "common_waitHall_sprite_a81" : "common_waitHall_sprite_a82";

            // Highlights the row of the local player by comparing role ids.
            if (data.RoleId == ((Player)LocalPlayer.MarkLevelUp()).GetId())
            {
                _current.SetActive(true);
            }
            else
            {
                _current.SetActive(false);
            }

            // With no avatar the texture is hidden by alpha rather than deactivated, so the layout
            // keeps its slot.
            if (data.Avatar == null)
            {
                _texture.alpha = 0;
            }
            else
            {
                // The material is cleared before the shader and texture are set, so the assigned
                // main texture is drawn with that shader.
                _texture.material = null;
                _texture.shader = Shader.Find("Unlit/Transparent Colored");
                _texture.mainTexture = data.Avatar;
                _texture.alpha = 1;
            }
        }
    }
}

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
        // Accepting does not read the record's data; it only requires a bound proxy and then
        // starts the subchapter with true.
        if (Proxy != null)
        {
            ChapterController controller = UIControllerManager.GetUIController<ChapterController>("UIChapterController");
            controller.StartSubchapter(true);
        }
    }

    protected override void OnUpdateItem(ListItemData d)
    {
        // FindCtrl runs only for a valid record, so an entry bound to other data keeps its
        // controls unlooked-up.
        ChapterController.ProvocateRecord data = d as ChapterController.ProvocateRecord;
        if (data != null)
        {
            FindCtrl();

            _labelName.text = data.Content;
            _labelDate.text = data.Time.ToShortDateString();
            _labelTime.text = data.Time.ToShortTimeString();
        }
    }
}

public class UIChapterProvocateDlg : MBDlgBase
{
    private ChapterController _controller = null;
    private UILabel _labelNumber = null;
    private UIListView _listProvocate = null;

    protected override void OnPostInit()
    {
        _listProvocate = GetDlgItem<UIListView>("list_provocation");
        // Registers the entry type for the prefab name and makes it the default, so AddItem with a
        // plain record uses this prefab.
        _listProvocate.SetPrefabType<UIProvocateItem>("item_provocation");
        _listProvocate.DefaultItemType = "item_provocation";

        _labelNumber = GetDlgItem<UILabel>("Label_number");

        _controller = UIControllerManager.GetUIController<ChapterController>("UIChapterController");
    }

    protected override void OnShowDialog()
    {
        RefreshProvocateList();
    }

    public void RefreshProvocateList()
    {
        // The count label is written before the list is rebuilt from the same collection, e.g.
        // three challenges show "X3".
        _labelNumber.text = "X" + _controller.ProvocateEntries().Count;

        // Clears existing entries so repeated shows of the dialog do not duplicate challenges.
        _listProvocate.RemoveAll();
        foreach (ChapterController.ProvocateRecord data in _controller.ProvocateEntries())
        {
            _listProvocate.AddItem(data);
        }
    }
}
