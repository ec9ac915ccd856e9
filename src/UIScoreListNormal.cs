/*
 * Runs the end-of-song score list. When shown, it adds the value returned by StartRoutine to the
 * current time in milliseconds to set a countdown deadline. It then fills the list from the room's
 * dance scores, together with the song's name, star row and mode. Update shows the whole seconds
 * left each frame until the deadline passes.
 */
using System;
using Metadata;
using ListItems;

class UIScoreListNormal : MBDlgBase
{
    public const string DialogName = "dialog_scoreList";

    public UIScoreListNormal() { }

    int time;

    UIListView list_scoreList;
    UILabel Label_returnTime;

    UIImageButton Button_share;

    UILabel Label_songName;
    UISprite[] Sprite_stars;
    UILabel Label_mode;

    protected override void OnPostInit()
    {
        _InitUIComponent();
    }

    private void UpdateBuffState()
    {
    }

    /// <summary>
    /// Rows are ordered by score, highest first. IsSelected marks every role sharing the top
    /// accuracy and IsFailed every role sharing the top combo, so ties flag more than one row. Rows
    /// missing a role, avatar or dance score are skipped, and the local player's row uses the
    /// item_scoreMine prefab.
    /// </summary>
    public void UpdateScore()
    {
        list_scoreList.RemoveAll();
        var items = Gameplay.RoomState.GetInstance().GetDanceScores().OrderBy(s => -s.score);
        var maxAccuracy = items.Max(s => s.accuracy).accuracy;
        var maxAccuracyItems = items.Filter(s => s.accuracy == maxAccuracy).MapTo(s => s.roleid).ToArray();
        var maxCombo = items.Max(s => s.combo).combo;
        var maxComboItems = items.Filter(s => s.combo == maxCombo).MapTo(s => s.roleid).ToArray();
        foreach (var item in items)
        {
            var score = new RoleScoreData(item)
            {
                IsSelected = Array.IndexOf(maxAccuracyItems, item.roleid) != -1,
                IsFailed = Array.IndexOf(maxComboItems, item.roleid) != -1
            };
            if (score.Role == null || score.Avatar == null || score.DanceScore == null)
                continue;

            if (item.roleid == Gameplay.LocalPlayer.GetInstance().GetId())
            {
                list_scoreList.AddItem(score, "item_scoreMine");
            }
            else
            {
                list_scoreList.AddItem(score);
            }
        }

        NGUITools.SetActive(Button_share.gameObject, false);

        var song = Gameplay.SongLookup.GetMusic(Gameplay.RoomState.GetInstance().GetSelectedSceneIndex());
        // A song with gty 3 sets the first three of the six star sprites to the first name and the
        // rest to the second.
        for (var i = 0; i < Sprite_stars.Length; ++i)
        {
            Sprite_stars[i].spriteName = (i < song.gty) ? "common_sprite_a100" : "common_sprite_a99";
        }
        Label_songName.text = song.gtl;
        Label_mode.text = DanceGame.ModeVisualCatalog.Instance().GetName(Gameplay.RoomState.GetInstance().GetGameMode());
    }

    protected override void OnShowDialog()
    {
        // Deadline in milliseconds on the Time.time clock; for example, showing at 10 s with
        // StartRoutine returning 5000 gives 15000.
        time = (int)(UnityEngine.Time.time * 1000f + UIControllerManager.GetUIController<ScoreListController>("UIScoreListController").StartRoutine());
        UpdateScore();
    }

    private void _InitUIComponent()
    {
        list_scoreList = GetDlgItem<UIListView>("list_scoreList");
        list_scoreList.DefaultItemType = "item_scoreOthers";
        list_scoreList.SetPrefabType<UINormalScoreItem>("item_scoreOthers");
        list_scoreList.SetPrefabType<UINormalScoreItemMine>("item_scoreMine");
        Label_returnTime = GetDlgItem<UILabel>("Label_returnTime");
        Button_share = GetDlgItem<UIImageButton>("Button_share");

        Label_songName = this.GetChildComponent<UILabel>("Label_songName");
        Label_mode = GetDlgItem<UILabel>("Label_mode");
        Sprite_stars = new UISprite[6];
        for (Int32 i = 0; i < Sprite_stars.Length; ++i)
        {
            Sprite_stars[i] = GetDlgItem<UISprite>("Sprite_star" + (i + 1));
        }
    }

    void Update()
    {
        if (IsShow())
        {
            // Milliseconds left: at Time.time 12.3 s with a deadline of 15000 this is 2700, and
            // the label shows "2". Once the value goes negative, the label keeps its last text.
            int timeuse = (int)(time - UnityEngine.Time.time * 1000f);
            if (timeuse >= 0)
            {
                if (Label_returnTime != null)
	                Label_returnTime.text = (timeuse / 1000).ToString();
            }
        }
    }

}
