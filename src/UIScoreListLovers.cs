/*
 * Builds the lovers-mode results dialog. UpdateScore groups the room's dance scores into one list
 * row per level value of their players, orders the rows, marks best accuracy and combo across all
 * scores, and fills in the song name, difficulty stars and mode name. OnShowDialog sets a
 * countdown deadline and refreshes the list. Update then shows the seconds left on every frame.
 */
using System.Collections.Generic;
using LANRAREL.Rpcdata;
using Metadata;
using UnityEngine;
using DanceGame;
using Gameplay;
using ListItems;

class UIScoreListLovers : MBDlgBase
{
    /// <summary> /// 对象的名称 /// </summary>
    public const string DialogName = "dialog_scoreListLover";
    /// <summary>
    /// Deadline in milliseconds of game time; once it passes, the countdown label stops changing.
    /// </summary>
    private int time;

    private UIListView list_scoreList;
    private UILabel Label_returnTime;
    private UILabel Label_songName;
    private UISprite[] Sprite_stars;
    private UILabel Label_mode;

    protected override void OnPostInit()
    {
        _InitUIComponent();
    }

    /// <summary>
    /// Rebuilds the list from scratch, so calling it again does not duplicate rows.
    /// </summary>
    public void UpdateScore()
    {
        list_scoreList.RemoveAll();
        var playerManager = ActorRegistry.GetInstance();
        // Scores are grouped by their player's level, so players who share a level share one row.
        var levelGroup = new Dictionary<int, List<PlayerDanceScore>>();
        for (int i = 0; i < RoomState.GetInstance().GetDanceScores().Count; i++)
        {
            PlayerDanceScore s = RoomState.GetInstance().GetDanceScores()[i];
            var pl = NoteRegistry.GetInstance().GetPlayers().Find(p => p.id == s.roleid);
            List<PlayerDanceScore> players;
            if (!levelGroup.TryGetValue(pl.level, out players))
            {
                players = new List<PlayerDanceScore>();
                levelGroup[pl.level] = players;
            }
            players.Add(s);
        }

        // A group's weight is the sum of Aeration over its players. Groups are ordered by this
        // weight, largest first, because the comparer negates the sign of the difference.
        var sum = new System.Func<IEnumerable<PlayerDanceScore>, float>(p =>
        {
            float t = 0f;
            foreach (PlayerDanceScore s in p)
            {
                t += playerManager.Get(s.roleid).Aeration();
            }
            return t;
        });

        var sortedGroup = levelGroup.Sort((p1, p2) => -System.Math.Sign(sum(p1.Value) - sum(p2.Value)));
        var orderedXTeam = RoomState.GetInstance().GetDanceScores().OrderBy(s => s.score);

        // The best-accuracy and best-combo ids come from all scores, not from each group, and
        // include every player tied at the maximum.
        float maxAccuracy = orderedXTeam.Max(s => s.accuracy).accuracy;
        long[] bestAccuracyList = orderedXTeam.Filter(s => s.accuracy == maxAccuracy).MapTo(s => s.roleid).ToArray();

        float maxCombo = orderedXTeam.Max(s => s.combo).combo;
        long[] bestComboList = orderedXTeam.Filter(s => s.combo == maxCombo).MapTo(s => s.roleid).ToArray();

        // The row template depends on where the local player sits in the group: first gives
        // item_scoreMine1, last gives item_scoreMine2, and anywhere else or absent gives
        // item_scoreOthers.
        foreach (var group in sortedGroup)
        {
            if (group.Value[0].roleid == LocalPlayer.GetInstance().GetId())
            {
                list_scoreList.AddItem(new DanceScoreList(group.Key, group.Value, bestAccuracyList, bestComboList), "item_scoreMine1");
            }
            else if (group.Value[group.Value.Count - 1].roleid == LocalPlayer.GetInstance().GetId())
            {
                list_scoreList.AddItem(new DanceScoreList(group.Key, group.Value, bestAccuracyList, bestComboList), "item_scoreMine2");
            }
            else
            {
                list_scoreList.AddItem(new DanceScoreList(group.Key, group.Value, bestAccuracyList, bestComboList), "item_scoreOthers");
            }
        }

        MusicInfo music = SongLookup.GetMusic(RoomState.GetInstance().GetSelectedSceneIndex());
        // Stars below the song's difficulty use the filled sprite, e.g. difficulty 4 fills stars 1
        // to 4 of the six and leaves 5 and 6 empty.
        for (int i = 0; i < Sprite_stars.Length; i++)
        {
            Sprite_stars[i].spriteName = i < (int)music.Difficulty ? "common_sprite_a100" : "common_sprite_a99";
        }
        Label_songName.text = music.SongName;

        Label_mode.text = ModeVisualCatalog.Instance().GetName(RoomState.GetInstance().GetGameMode());
    }

    protected override void OnShowDialog()
    {
        // The deadline is the current time in milliseconds plus the value StartRoutine returns,
        // which is added as milliseconds.
        time = (int)(Time.time * 1000 + UIControllerManager.GetUIController<ScoreListController>("UIScoreListController").StartRoutine());
        UpdateScore();
    }


    private void _InitUIComponent()
    {
        list_scoreList = this.GetDlgItem<UIListView>("list_scoreList");
        // Both local-player templates share the UILoversScoreItemMine script; all other rows use
        // UILoversScoreItem.
        list_scoreList.SetPrefabType<UILoversScoreItem>("item_scoreOthers");
        list_scoreList.SetPrefabType<UILoversScoreItemMine>("item_scoreMine1");
        list_scoreList.SetPrefabType<UILoversScoreItemMine>("item_scoreMine2");

        Label_returnTime = this.GetDlgItem<UILabel>("Label_returnTime");

        Label_songName = ExtendedTransform.GetChildComponent<UILabel>(this, "Label_songName");

        Label_mode = this.GetDlgItem<UILabel>("Label_mode");

        Sprite_stars = new UISprite[6];
        for (int i = 0; i < Sprite_stars.Length; i++)
        {
            Sprite_stars[i] = this.GetDlgItem<UISprite>("Sprite_star" + (i + 1));
        }
    }

    void Update()
    {
        if (IsShow())
        {
            // Remaining time in milliseconds, shown as whole seconds rounded down, e.g. 4500 shows
            // "4". Once the value goes negative, the label keeps its last text.
            int i = (int)(this.time - Time.time * 1000);
            if (i >= 0 && Label_returnTime != null)
                Label_returnTime.text = (i / 1000).ToString();
        }
    }
}
