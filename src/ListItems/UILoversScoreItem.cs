/*
 * Holds the data for a paired result row and draws it as two dancer groups side by side.
 * DanceScoreList carries a row id, a score list and two arrays of role ids. OnUpdateItem casts the
 * incoming list data to DanceScoreList, checks each shown score's role id against both id arrays,
 * and passes a group index to SetScore, which fills the components at that index of the parallel
 * arrays. Awake must run first: it finds every component once by child name and attaches follow
 * handlers that read the current item only when clicked. After the groups are filled, the row
 * either shows the answer count for its Id or hides the digit sprites.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using LANRAREL.Rpcdata;

namespace ListItems
{
    /// <summary>
    /// Score data for a paired row: up to two scores plus the role ids that hold best accuracy and
    /// best combo.
    /// </summary>
    public class DanceScoreList : global::DanceGame.ListItemData
    {
        /// <summary>
        /// Key into the question mode's answer count table in OnUpdateItem; it plays no part in
        /// filling the two groups.
        /// </summary>
        public int Id;
        /// <summary>
        /// Only the first two entries are ever shown, and a single entry hides the second group.
        /// </summary>
        public List<PlayerDanceScore> Scores;
        /// <summary>
        /// OnUpdateItem searches this array with Array.IndexOf, so it must not be null. A score
        /// gets the best-accuracy mark when its roleid appears anywhere in it.
        /// </summary>
        public long[] BestAccuracyRoleIds;
        /// <summary>
        /// Searched the same way for the best-combo mark, so it must not be null either.
        /// </summary>
        public long[] BestComboRoleIds;

        /// <summary>
        /// Stores the given references without copying them, so later changes the caller makes to
        /// the list or arrays appear on the next update.
        /// </summary>
        public DanceScoreList(int id, List<PlayerDanceScore> scores, long[] bestAccuracyRoleIds, long[] bestComboRoleIds)
        {
            Id = id;
            Scores = scores;
            BestAccuracyRoleIds = bestAccuracyRoleIds;
            BestComboRoleIds = bestComboRoleIds;
        }
    }
}

/// <summary>
/// A result row showing two dancers side by side, each in its own control group, with an optional
/// question count.
/// </summary>
public class UILoversScoreItem : UIListItemBase
{
    /// <summary>
    /// Replaced on each update that carries a DanceScoreList and read by the follow handlers at
    /// click time, so a click before the first such update has no item to read.
    /// </summary>
    private ListItems.DanceScoreList item;


    /// <summary>
    /// The order of the two groups fixes the index that every parallel array below uses.
    /// </summary>
    GameObject[] groups;
    /// <summary>
    /// Each array holds one component per group, index-matched with groups.
    /// </summary>
    private UIImageButton[] Button_follow;
    private UILabel[] Label_accuracyOthers;
    private UILabel[] Label_cityOthers;
    private UILabel[] Label_comboOthers;
    private UILabel[] Label_nameOthers;
    private UILabel[] Label_scoreOthers;
    private UISprite[] Sprite_rank;
    private UISprite[] SlicedSprite_ratingOthers;
    private UISprite[] Sprite_bestAccuracy;
    private UISprite[] Sprite_bestCombo;
    /// <summary>
    /// The outer index is the group. The inner array holds that group's _02 and _03 effect objects,
    /// which are toggled together.
    /// </summary>
    private GameObject[][] P_ui_allcombo;
    /// <summary>
    /// Digit sprites for the answer count. They sit directly under this row rather than inside a
    /// group, so both groups share them.
    /// </summary>
    private GameObject[] SpriteNum;

    /// <summary>
    /// Lookup runs before registration because the handlers are attached to the buttons it finds.
    /// </summary>
    void Awake()
    {
        _InitUIComponent();
        _RegisterEvent();
    }

    void _InitUIComponent()
    {
        // Index 0 and 1 of every array below refer to ctrlgroup_others1 and ctrlgroup_others2.
        groups = new GameObject[]{this.transform.Find("ctrlgroup_others1").gameObject, this.transform.Find("ctrlgroup_others2").gameObject};

        Button_follow = new UIImageButton[]{groups[0].GetChildByName("Button_follow").GetComponent<UIImageButton>()
		    , groups[1].GetChildByName("Button_follow").GetComponent<UIImageButton>()};

        Label_accuracyOthers = new UILabel[]{groups[0].GetChildByName("Label_accuracyOthers").GetComponent<UILabel>()
		    , groups[1].GetChildByName("Label_accuracyOthers").GetComponent<UILabel>()};

        Label_cityOthers = new UILabel[]{groups[0].GetChildByName("Label_cityOthers").GetComponent<UILabel>()
		    , groups[1].GetChildByName("Label_cityOthers").GetComponent<UILabel>()};

        Label_comboOthers = new UILabel[]{groups[0].GetChildByName("Label_comboOthers").GetComponent<UILabel>()
		    , groups[1].GetChildByName("Label_comboOthers").GetComponent<UILabel>()};


        Label_nameOthers = new UILabel[]{groups[0].GetChildByName("Label_nameOthers").GetComponent<UILabel>()
		    , groups[1].GetChildByName("Label_nameOthers").GetComponent<UILabel>()};


        Label_scoreOthers = new UILabel[]{groups[0].GetChildByName("Label_scoreOthers").GetComponent<UILabel>()
		    , groups[1].GetChildByName("Label_scoreOthers").GetComponent<UILabel>()};

        Sprite_rank = new UISprite[]{groups[0].GetChildByName("Sprite_rank").GetComponent<UISprite>()
		    , groups[1].GetChildByName("Sprite_rank").GetComponent<UISprite>()};


        Sprite_bestAccuracy = new UISprite[]{
            groups[0].GetChildByName("Sprite_bestAccuracy").GetComponent<UISprite>()
            , groups[1].GetChildByName("Sprite_bestAccuracy").GetComponent<UISprite>()
        };

        Sprite_bestCombo = new UISprite[]{
            groups[0].GetChildByName("Sprite_bestCombo").GetComponent<UISprite>(),
            groups[1].GetChildByName("Sprite_bestCombo").GetComponent<UISprite>()
		    };




        SlicedSprite_ratingOthers = new UISprite[]{groups[0].GetChildByName("SlicedSprite_ratingOthers").GetComponent<UISprite>()
		    , groups[1].GetChildByName("SlicedSprite_ratingOthers").GetComponent<UISprite>()};





        // Each group has its own copies of the two effect children, looked up inside that group.
        this.P_ui_allcombo = new GameObject[][]{
            new GameObject[]{groups[0].GetChildByName("P_ui_allcombo_02")
			    , groups[0].GetChildByName("P_ui_allcombo_03")}
		    , new GameObject[] {groups[1].GetChildByName("P_ui_allcombo_02")
			    , groups[1].GetChildByName("P_ui_allcombo_03")}
	    };


        SpriteNum = new GameObject[] { this.transform.Find("Sprite_num1").gameObject, this.transform.Find("Sprite_num2").gameObject };
    }

    void _RegisterEvent()
    {
        // Each follow button uses the score at the same index; clicking the second while only one
        // score exists would index past the list.
        UIEventListener.Get(this.Button_follow[0].gameObject).onClick = (GameObject g) =>
        {
            ListItems.FriendActionHelper.Follow(item.Scores[0].roleid);
        };

        UIEventListener.Get(this.Button_follow[1].gameObject).onClick = (GameObject g) =>
        {
            ListItems.FriendActionHelper.Follow(item.Scores[1].roleid);
        };
    }

    protected override void OnUpdateItem(DanceGame.ListItemData data)
    {
        // Data of any other type leaves the row showing its previous contents.
        item = data as ListItems.DanceScoreList;

        if (null == item)
            return;

        // One score hides the second group; two or more fill both and ignore the rest. An empty
        // list would fail on the first index.
        PlayerDanceScore[] sores_array = item.Scores.ToArray();

        // Example: for scores [A, B, C] the else branch fills group 0 with A and group 1 with B,
        // and C is never shown.
        if (sores_array.Length == 1)
        {
            // Each flag is true when the role id appears anywhere in the matching array, so both
            // groups can carry the same mark at once.
            this.SetScore(0, sores_array[0]
                , (Array.IndexOf(item.BestAccuracyRoleIds, sores_array[0].roleid)) != -1
                , (Array.IndexOf(item.BestComboRoleIds, sores_array[0].roleid)) != -1);

            // Passing null hides group 1 instead of leaving a previous pair's second dancer
            // visible.
            this.SetScore(1, null, false, false);
        }
        else
        {
            this.SetScore(0, sores_array[0]
                , (Array.IndexOf(item.BestAccuracyRoleIds, sores_array[0].roleid)) != -1
                , (Array.IndexOf(item.BestComboRoleIds, sores_array[0].roleid)) != -1);

            this.SetScore(1, sores_array[1]
                , (Array.IndexOf(item.BestAccuracyRoleIds, sores_array[1].roleid)) != -1
                , (Array.IndexOf(item.BestComboRoleIds, sores_array[1].roleid)) != -1);
        }



        // In a dual game whose mode handler is a StarQuestionMode, the row shows its answer count,
        // 0 when the id has no entry, and returns before the digits are hidden.
        if (DanceGame.GameModeRules.GetInstance().IsQuestion())
        {
            // The handler is chosen by the room's current game mode. Any handler that is not a
            // StarQuestionMode falls through and the digits are hidden.
            DanceGame.StarQuestionMode questionMode = DanceGame.ModeRuleRegistry.GetInstance().GetHandler(Gameplay.RoomState.GetInstance().GetGameMode()) as DanceGame.StarQuestionMode;

            if (null != questionMode)
            {

                // Example: Id 7 with answerByQuestion[7] = 12 shows 12, and an Id that is missing
                // from the table shows 0.
                int num = 0;

                if (questionMode.answerByQuestion.ContainsKey(item.Id))
                {
                    num = questionMode.answerByQuestion[item.Id];
                }

                // The count is drawn into SpriteNum by the helper before the loop below makes the
                // sprites visible.
                ActivityControllers.UIHelper.SetDigitSpritesPadded(num, SpriteNum, "playRoom_sprite_numA", ActivityControllers.UIHelper.AlignMode.AlignRight, true);

                foreach (var spt in SpriteNum)
                {
                    NGUITools.SetActive(spt, true);
                }

                return;
            }


            
        }

        // Any other mode hides the digit sprites.
        foreach (var spt in SpriteNum)
        {
            NGUITools.SetActive(spt, false);
        }
    }


    /// <summary>
    /// Fills one group; a null score hides that group and leaves its fields untouched.
    /// </summary>
    void SetScore(int index, PlayerDanceScore score, bool is_best_a, bool is_best_c)
    {

        if (null == score)
        {
            NGUITools.SetActive(groups[index], false);
            return;
        }

        NGUITools.SetActive(groups[index], true);


        // The rank comes from the row's Proxy, not from the score, so both groups show the same
        // badge. Ranks 0 to 3 each pick a sprite, and any rank above 3 hides the badge.
        NGUITools.SetActive(Sprite_rank[index].gameObject, Proxy.GetRank() <= 3);
        switch (Proxy.GetRank())
        {
            case 0:
                Sprite_rank[index].spriteName = "common_sprite_a51";
                break;
            case 1:
                Sprite_rank[index].spriteName = "common_sprite_a52";
                break;
            case 2:
                Sprite_rank[index].spriteName = "common_sprite_a53";
                break;
            case 3:
                Sprite_rank[index].spriteName = "common_sprite_a54";
                break;
        }

        // Accuracy is a fraction, so 0.5 becomes "50.00%".
        Label_accuracyOthers[index].text = (score.accuracy * 100).ToString("F2") + "%";

        // Combo and score are cast to int for display, which drops any fractional part.
        Label_comboOthers[index].text = ((int)score.combo).ToString(); ;


        // The name and gender come from NoteRegistry by role id, so the player must be registered
        // there.
        Gameplay.RankPlayer user = Gameplay.NoteRegistry.GetInstance().FindPlayer(score.roleid);
        Label_nameOthers[index].text = user.nick;
		// The gender selects a hex colour string, which is converted and applied to the name
		// label.
		string gender = ActivityControllers.GenderLabels.GetColorHex((Metadata.Gender)user.gender);
        Label_nameOthers[index].color = ActivityControllers.ColorUtil.HexToColor(gender);

        Label_scoreOthers[index].text = ((int)score.score).ToString();




        // The score's city code is compared with each config entry's city1. The first match's
        // city2 becomes the label, and no match or an empty city2 falls back to textSecret.
        bool isFind = false;
        Metadata.CityConfig cc = Metadata.Config.Item<Metadata.CityConfig>();
        foreach (var rg in cc.cityDatas)
        {
            if (rg.city1.Equals(score.city.getString()))
            {
                isFind = true;
                Label_cityOthers[index].text = rg.city2;
                break;
            }
        }

        // Clearing the label here matters because it would otherwise keep the city from a previous
        // fill when the emptiness check below runs.
        if (!isFind)
            Label_cityOthers[index].text = string.Empty;

        if (string.IsNullOrEmpty(Label_cityOthers[index].text))
        {
            Label_cityOthers[index].text = Metadata.Config.Item<Metadata.PersonalInfoString>().textSecret;
        }

        // Levels 1 to 6 each pick a rating sprite. Any other level leaves the sprite this group
        // showed last.
        switch (score.evaluatelevel)
        {
            case 1:
                SlicedSprite_ratingOthers[index].spriteName = "playRoom_sprite_b43";
                break;
            case 2:
                SlicedSprite_ratingOthers[index].spriteName = "playRoom_sprite_b17";
                break;
            case 3:
                SlicedSprite_ratingOthers[index].spriteName = "playRoom_sprite_b16";
                break;
            case 4:
                SlicedSprite_ratingOthers[index].spriteName = "playRoom_sprite_b15";
                break;
            case 5:
                SlicedSprite_ratingOthers[index].spriteName = "playRoom_sprite_b14";
                break;
            case 6:
                SlicedSprite_ratingOthers[index].spriteName = "playRoom_sprite_b13";
                break;
        }

        // These flags were computed by OnUpdateItem from the best-id arrays.
        NGUITools.SetActive(Sprite_bestAccuracy[index].gameObject, is_best_a);
        NGUITools.SetActive(Sprite_bestCombo[index].gameObject, is_best_c);

        // Every full-combo effect of the group follows the same no-miss test.
        foreach (GameObject go in P_ui_allcombo[index])
        {
            NGUITools.SetActive(go, score.miss_number == 0);
        }

    }
}
