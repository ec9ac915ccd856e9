/*
 * Fills one row of the lovers-mode score list for a pair that includes the local player. Awake
 * caches every label, sprite and effect object by child path once. OnUpdateItem, given a
 * DanceScoreList, then writes into them: the local player's score, judge counts, rating and reward
 * figures, the reward-rate and buff indicators, the partner's score and city, and in question mode
 * an answer count. Reward and buff data come from RoomState and the buff templates rather than
 * from the item, so every row of this type shows the same reward indicators. The partner half is
 * hidden when the item holds no other player's score.
 */
using LANRAREL.Rpcdata;
using UnityEngine;
using ActivityControllers;
using DanceGame;
using Gameplay;
using ListItems;

public class UILoversScoreItemMine : UIListItemBase
{
    /// <summary>
    /// The data last passed to OnUpdateItem; its Scores, best-player id arrays and Id drive the
    /// whole refresh.
    /// </summary>
    private DanceScoreList _item = null;

    private UILabel Label_accuracyMine = null;
    private UILabel Label_comboMine = null;
    private UILabel Label_nameMine = null;
    private UILabel Label_scoreMine = null;
    private UISprite Sprite_rankMine = null;

    private UISprite Sprite_vip1 = null;
    private UISprite Sprite_vip2 = null;

    //使用卡
    private UILabel Label_coinNumber = null;
    private UILabel Label_expNumber = null;
    private UILabel Label_starNumber = null;

    private UILabel Label_coinVipPrivilege = null;
    private UILabel Label_expVipPrivilege = null;

    private UILabel Label_doubleCoin = null;
    private UILabel Label_doubleExp = null;
    private UILabel Label_doubleStar = null;

    private UILabel Label_noCoinCard = null;
    private UILabel Label_noExpCard = null;
    private UILabel Label_noStarCard = null;

    /// <summary>
    /// Judge counts for the local player's run, filled from StarPlayer.JudgeCountsByGrade.
    /// </summary>
    private UILabel Label_coolNumber = null;
    private UILabel Label_goodNumber = null;
    private UILabel Label_missNumber = null;
    private UILabel Label_perfectNumber = null;

    /// <summary>
    /// Greyed-out sprites shown in place of a bonus that is not active.
    /// </summary>
    private UISprite Sprite3_disabled = null;
    private UISprite Sprite4_disabled = null;
    private UISprite Sprite5_disabled = null;
    private UISprite Sprite_vip1_disabled = null;
    private UISprite Sprite_vip2_disabled = null;

    private UISprite SlicedSprite_ratingMine = null;
    private UISprite Sprite_bestAccuracyMine = null;
    private UISprite Sprite_bestComboMine = null;

    private GameObject P_ui_allcombo_01Mine = null;
    private GameObject P_ui_allcombo_03Mine = null;

    /// <summary>
    /// Root of the partner half of the row; it is hidden when the item has no score for another
    /// player.
    /// </summary>
    private GameObject groupOther = null;
    private UIImageButton Button_follow = null;
    
    private UILabel Label_accuracyOthers = null;
    private UILabel Label_cityOthers = null;
    private UILabel Label_comboOthers = null;
    private UILabel Label_nameOthers = null;
    private UILabel Label_scoreOthers = null;
    private UISprite Sprite_rank = null;
    private UISprite SlicedSprite_ratingOthers = null;

    private UISprite Sprite_bestAccuracy = null;
    private UISprite Sprite_bestCombo = null;

    private GameObject P_ui_allcombo_02Other = null;
    private GameObject P_ui_allcombo_03Other = null;

    /// <summary>
    /// Two digit sprites under the item root, filled right-aligned with the question-mode answer
    /// count.
    /// </summary>
    private GameObject[] SpriteNum;

    void Awake()
    {
        _InitUIComponent();
    }

    /// <summary>
    /// Resolves every field from fixed child paths: the local player's widgets under ctrlgroup_mine
    /// and its subdialog_rating and subdialog_reward, and the partner's under ctrlgroup_others.
    /// Each path must exist in the prefab, because a missing child makes Find return null and the
    /// following GetComponent call then throws.
    /// </summary>
    private void _InitUIComponent()
    {
        Transform group_mine = transform.Find("ctrlgroup_mine");
        Label_accuracyMine = group_mine.Find("Label_accuracyMine").GetComponent<UILabel>();
        Label_comboMine = group_mine.Find("Label_comboMine").GetComponent<UILabel>();
        Label_nameMine = group_mine.Find("Label_nameMine").GetComponent<UILabel>();
        Label_scoreMine = group_mine.Find("Label_scoreMine").GetComponent<UILabel>();
        Sprite_rankMine = group_mine.Find("Sprite_rank").GetComponent<UISprite>();
        Sprite_bestAccuracyMine = group_mine.Find("Sprite_bestAccuracy").GetComponent<UISprite>();
        Sprite_bestComboMine = group_mine.Find("Sprite_bestCombo").GetComponent<UISprite>();

        Transform dialog_rating = group_mine.Find("subdialog_rating");
        Label_coolNumber = dialog_rating.Find("Label_coolNumber").GetComponent<UILabel>();
        Label_goodNumber = dialog_rating.Find("Label_goodNumber").GetComponent<UILabel>();
        Label_missNumber = dialog_rating.Find("Label_missNumber").GetComponent<UILabel>();
        Label_perfectNumber = dialog_rating.Find("Label_perfectNumber").GetComponent<UILabel>();

        SlicedSprite_ratingMine = dialog_rating.Find("SlicedSprite_ratingMine").GetComponent<UISprite>();

        //使用卡
        Transform dialog_reward = group_mine.Find("subdialog_reward");
        Label_coinNumber = dialog_reward.Find("Label_coinNumber").GetComponent<UILabel>();
        Label_expNumber = dialog_reward.Find("Label_expNumber").GetComponent<UILabel>();
        Label_starNumber = dialog_reward.Find("Label_starNumber").GetComponent<UILabel>();

        Label_coinVipPrivilege = dialog_reward.Find("Label_coinVipPrivilege").GetComponent<UILabel>();
        Label_expVipPrivilege = dialog_reward.Find("Label_expVipPrivilege").GetComponent<UILabel>();

        Label_doubleCoin = dialog_reward.Find("Label_doubleCoin").GetComponent<UILabel>();
        Label_doubleExp = dialog_reward.Find("Label_doubleExp").GetComponent<UILabel>();
        Label_doubleStar = dialog_reward.Find("Label_doubleStar").GetComponent<UILabel>();
        Label_noCoinCard = dialog_reward.Find("Label_noCoinCard").GetComponent<UILabel>();
        Label_noExpCard = dialog_reward.Find("Label_noExpCard").GetComponent<UILabel>();
        Label_noStarCard = dialog_reward.Find("Label_noStarCard").GetComponent<UILabel>();

        Sprite3_disabled = dialog_reward.Find("Sprite3_disabled").GetComponent<UISprite>();
        Sprite4_disabled = dialog_reward.Find("Sprite4_disabled").GetComponent<UISprite>();
        Sprite5_disabled = dialog_reward.Find("Sprite5_disabled").GetComponent<UISprite>();
        Sprite_vip1_disabled = dialog_reward.Find("Sprite_vip1_disabled").GetComponent<UISprite>();
        Sprite_vip2_disabled = dialog_reward.Find("Sprite_vip2_disabled").GetComponent<UISprite>();

        Sprite_vip1 = dialog_reward.Find("Sprite_vip1").GetComponent<UISprite>();
        Sprite_vip2 = dialog_reward.Find("Sprite_vip2").GetComponent<UISprite>();

        P_ui_allcombo_01Mine = group_mine.Find("P_ui_allcombo_01").gameObject;
        P_ui_allcombo_03Mine = group_mine.Find("P_ui_allcombo_03").gameObject;

        Transform ctror_others = transform.Find("ctrlgroup_others");
        groupOther = ctror_others.gameObject;
        Button_follow = ctror_others.Find("Button_follow").GetComponent<UIImageButton>();

        Label_accuracyOthers = ctror_others.Find("Label_accuracyOthers").GetComponent<UILabel>();
        Label_cityOthers = ctror_others.Find("Label_cityOthers").GetComponent<UILabel>();
        Label_comboOthers = ctror_others.Find("Label_comboOthers").GetComponent<UILabel>();
        Label_nameOthers = ctror_others.Find("Label_nameOthers").GetComponent<UILabel>();
        Label_scoreOthers = ctror_others.Find("Label_scoreOthers").GetComponent<UILabel>();
        Sprite_bestAccuracy = ctror_others.Find("Sprite_bestAccuracy").GetComponent<UISprite>();
        Sprite_bestCombo = ctror_others.Find("Sprite_bestCombo").GetComponent<UISprite>();
        Sprite_rank = ctror_others.Find("Sprite_rank").GetComponent<UISprite>();
        // Unlike the lookups around it, the partner's rating sprite is resolved through
        // ExtendedTransform.GetChildByName rather than Transform.Find.
        SlicedSprite_ratingOthers = ExtendedTransform.GetChildByName(ctror_others, "SlicedSprite_ratingOthers").GetComponent<UISprite>();

        P_ui_allcombo_02Other = ctror_others.Find("P_ui_allcombo_02").gameObject;
        P_ui_allcombo_03Other = ctror_others.Find("P_ui_allcombo_03").gameObject;

        SpriteNum = new[]
                        {
                            transform.Find("Sprite_num1").gameObject,
                            transform.Find("Sprite_num2").gameObject
                        };
    }

    /// <summary>
    /// Refreshes the row from a DanceScoreList; any other data type, or null, leaves every widget
    /// untouched. The local half is filled first, then the partner half, then the question-mode
    /// counter.
    /// </summary>
    protected override void OnUpdateItem(ListItemData data)
    {
        _item = data as DanceScoreList;
        if (_item != null)
        {
            // The local player's own entry, matched by role id; the rest of the local half reads
            // from it.
            PlayerDanceScore sc_item = _item.Scores.Find(i => i.roleid == LocalPlayer.GetInstance().GetId());
            // Searched for directly under the item root, so UpdateBuffUI runs only when a child of
            // that name is found there.
            var dialog_reward = transform.Find("subdialog_reward");
            if (dialog_reward != null)
            {
                UIScoreListRoot.UpdateBuffUI(dialog_reward);
            }

            // Ranks 0 to 3 each pick one medal sprite below, and any higher rank hides the sprite.
            // The rank comes from Proxy, not from the item.
            NGUITools.SetActive(Sprite_rankMine.gameObject, Proxy.GetRank() <= 3);
            switch (Proxy.GetRank())
            {
                case 0:
                    Sprite_rankMine.spriteName = "common_sprite_a51";
                    break;
                case 1:
                    Sprite_rankMine.spriteName = "common_sprite_a52";
                    break;
                case 2:
                    Sprite_rankMine.spriteName = "common_sprite_a53";
                    break;
                case 3:
                    Sprite_rankMine.spriteName = "common_sprite_a54";
                    break;
            }
            // Accuracy is stored as a fraction and shown as a percentage with two decimals, e.g.
            // 0.9876 becomes "98.76%".
            Label_accuracyMine.text = (sc_item.accuracy*100).ToString("F2") + "%";
            Label_comboMine.text = ((int) sc_item.combo).ToString();
            RankPlayer player = NoteRegistry.GetInstance().GetPlayer(sc_item.roleid);
            Label_nameMine.text = player.name;
            // The name colour comes from the player's gender, turned into a hex colour string and
            // then into a Color.
            var genderStrn = GenderLabels.GetColorHex((Metadata.Gender)(int)player._gender);
            Label_nameMine.color = ColorUtil.HexToColor(genderStrn);

            Label_scoreMine.text = ((int) sc_item.score).ToString();
            Label_coinNumber.text = "+" + (int) sc_item.coin;
            Label_expNumber.text = "+" + (int) sc_item.exp;
            // Scans the room's player pairs by key. A pair with key 2 supplies the star figure and
            // one with key 1 the coin value. With several matches the last one wins, and with none
            // the star label shows "+0".
            int score = 0;
            int coin = 0;
            foreach (GPair gPair in RoomState.GetInstance().GetPlayerPairs())
            {
                if (gPair.key -1 == 1)
                {
                    score = gPair.value;
                }
                else if (gPair.key -1 == 0)
                {
                    coin = gPair.value;
                }
            }
            Label_starNumber.text = "+" + score;
            // Multipliers gathered from the room's buffs below; zero means no buff of that kind
            // was found.
            float ExpModi = 0;
            float CoinModi = 0;
            float StarModi = 0;
            float ExpModiMagn = 0;
            var rankInfo = RoomState.GetInstance();

            // Each room rate above zero becomes a multiplier by adding one, e.g. 0.5 becomes 1.5.
            // Zero or a negative rate is left as it is and counts as no bonus. The speed rate
            // feeds the experience figure and the score rate the coin figure.
            var cheerExp = rankInfo.GetSpeedRate();

            if (cheerExp > 0)
            {
                cheerExp += 1;
            }

            var cheerCoin = rankInfo.GetScoreRate();

            if (cheerCoin > 0)
            {
                cheerCoin += 1;
            }

            var cheerStar = rankInfo.GetItemRate();

            if (cheerStar > 0)
            {
                cheerStar += 1;
            }

            var cheerMagn = rankInfo.GetDropRate();

            if (cheerMagn > 0)
            {
                cheerMagn += 1;
            }

            // The bonus labels show only for a player where IsVipSystemOpen is true and the rate is above
            // zero; the disabled sprites cover the no-bonus case for the same players.
            NGUITools.SetActive(Label_coinVipPrivilege.gameObject, cheerCoin > 1 && LocalPlayer.IsVipSystemOpen());
            NGUITools.SetActive(Label_expVipPrivilege.gameObject, cheerExp > 1 && LocalPlayer.IsVipSystemOpen());
            NGUITools.SetActive(Sprite_vip1_disabled.gameObject, cheerExp <= 1 && LocalPlayer.IsVipSystemOpen());
            NGUITools.SetActive(Sprite_vip2_disabled.gameObject, cheerCoin <= 1 && LocalPlayer.IsVipSystemOpen());
            NGUITools.SetActive(Sprite_vip1.gameObject, LocalPlayer.IsVipSystemOpen());
            NGUITools.SetActive(Sprite_vip2.gameObject, LocalPlayer.IsVipSystemOpen());

            // The label shows the multiplier times 100, truncated to an integer, so a rate of 0.25
            // gives 1.25 and "125%".
            Label_coinVipPrivilege.text = ((int)(cheerCoin * 100)).ToString() + "%";
            Label_expVipPrivilege.text = ((int)(cheerExp * 100)).ToString() + "%";

            // Each buff's template decides its kind: type 3 sets the experience multiplier, type 4
            // the coin multiplier, and type 2 both star-related ones. inc_ratio is a percentage,
            // so 100 becomes 100 / 100 + 1 = 2. A later buff of the same type replaces an earlier
            // one rather than adding to it.
            foreach (LANRAREL.Rpcdata.Buff buff in rankInfo.GetBuffs())
            {
                var template = Metadata.Template.GetValue(buff.itemid) as Metadata.BuffTemplate;
                if (template.buff_type == 3)
                {
                    ExpModi = template.inc_ratio;
                    if (ExpModi > 0)
                    {
                        ExpModi = (ExpModi / 100) + 1;
                    }
                }
                else if (template.buff_type == 4)
                {
                    CoinModi = template.inc_ratio;
                    if (CoinModi > 0)
                    {
                        CoinModi = (CoinModi / 100) + 1;
                    }
                }
                else if (template.buff_type == 2)
                {
                    StarModi = template.inc_ratio;
                    if (StarModi > 0)
                    {
                        StarModi = (StarModi / 100) + 1;
                    }
                    ExpModiMagn = template.inc_ratio;
                    if (ExpModiMagn > 0)
                    {
                        ExpModiMagn = (ExpModiMagn / 100) + 1;
                    }
                }
            }

            // A multiplier above 1 shows the double label. A value of 1 or less, including the
            // zero left when no buff matched, shows the no-card label and the matching disabled
            // sprite instead.
            NGUITools.SetActive(Label_doubleExp.gameObject, ExpModi > 1);
            NGUITools.SetActive(Label_noExpCard.gameObject, ExpModi <= 1);
            NGUITools.SetActive(Label_doubleCoin.gameObject, CoinModi > 1);
            NGUITools.SetActive(Label_noCoinCard.gameObject, CoinModi <= 1);
            NGUITools.SetActive(Label_doubleStar.gameObject, StarModi > 1);
            NGUITools.SetActive(Label_noStarCard.gameObject, StarModi <= 1);

            NGUITools.SetActive(Sprite3_disabled.gameObject, ExpModi <= 1);
            NGUITools.SetActive(Sprite4_disabled.gameObject, CoinModi <= 1);
            NGUITools.SetActive(Sprite5_disabled.gameObject, StarModi <= 1);

            // The actor for the local role id is cast to StarPlayer. Its judge counts are read as
            // perfect, cool, good and miss from indices 0 to 3.
            var deatial = ActorRegistry.GetInstance().Get(sc_item.roleid) as StarPlayer;
            Label_perfectNumber.text = deatial.JudgeCountsByGrade()[0].ToString();
            Label_coolNumber.text = deatial.JudgeCountsByGrade()[1].ToString();
            Label_goodNumber.text = deatial.JudgeCountsByGrade()[2].ToString();
            Label_missNumber.text = deatial.JudgeCountsByGrade()[3].ToString();

            // Evaluation levels 1 to 6 each map to one rating sprite; any other value keeps
            // whatever sprite name was set before.
            switch (sc_item.evaluatelevel)
            {
                case 1:
                    SlicedSprite_ratingMine.spriteName = "playRoom_sprite_b43";
                    break;
                case 2:
                    SlicedSprite_ratingMine.spriteName = "playRoom_sprite_b17";
                    break;
                case 3:
                    SlicedSprite_ratingMine.spriteName = "playRoom_sprite_b16";
                    break;
                case 4:
                    SlicedSprite_ratingMine.spriteName = "playRoom_sprite_b15";
                    break;
                case 5:
                    SlicedSprite_ratingMine.spriteName = "playRoom_sprite_b14";
                    break;
                case 6:
                    SlicedSprite_ratingMine.spriteName = "playRoom_sprite_b13";
                    break;
            }

            // The best-accuracy and best-combo marks show when this role id is in the arrays the
            // list built from all scores, so a tie marks every tied player.
            NGUITools.SetActive(Sprite_bestAccuracyMine.gameObject, System.Array.Exists(_item.BestAccuracyRoleIds, i => sc_item.roleid == i));
            NGUITools.SetActive(Sprite_bestComboMine.gameObject, System.Array.Exists(_item.BestComboRoleIds, i => sc_item.roleid == i));
            // A run with zero misses turns on both all-combo effects.
            NGUITools.SetActive(P_ui_allcombo_01Mine, sc_item.miss_number == 0);
            NGUITools.SetActive(P_ui_allcombo_03Mine, sc_item.miss_number == 0);

            // The partner is the first score whose role id differs from the local player's. With
            // none, the whole partner group is hidden.
            sc_item = _item.Scores.Find(i => i.roleid != LocalPlayer.GetInstance().GetId());
            if (sc_item == null)
            {
                NGUITools.SetActive(groupOther, false);
            }
            else
            {
                NGUITools.SetActive(groupOther, true);
                // This uses the same rank source and sprite mapping as the local half, so both
                // halves show the same medal.
                NGUITools.SetActive(Sprite_rank.gameObject, Proxy.GetRank() <= 3);
                switch (Proxy.GetRank())
                {
                    case 0:
                        Sprite_rank.spriteName = "common_sprite_a51";
                        break;
                    case 1:
                        Sprite_rank.spriteName = "common_sprite_a52";
                        break;
                    case 2:
                        Sprite_rank.spriteName = "common_sprite_a53";
                        break;
                    case 3:
                        Sprite_rank.spriteName = "common_sprite_a54";
                        break;
                }
                Label_accuracyOthers.text = (sc_item.accuracy*100).ToString("F2") + "%";
                Label_comboOthers.text = ((int) sc_item.combo).ToString();
                player = NoteRegistry.GetInstance().GetPlayer(sc_item.roleid);
                Label_nameOthers.text = player.name;

                genderStrn = GenderLabels.GetColorHex((Metadata.Gender)(int)player._gender);
                Label_nameOthers.color = ColorUtil.HexToColor(genderStrn);

                Label_scoreOthers.text = ((int) sc_item.score).ToString();

                // The partner's city string is matched against each config entry's city1 and shown
                // as that entry's city2. When nothing matches, or city2 is empty, the label falls
                // back to the config's textSecret text.
                var blFind = false;

                var config = Metadata.Config.Item<Metadata.CityConfig>();

                foreach (var item in config.cityDatas)
                {
                    if (item.city1.Equals(sc_item.city.getString()))
                    {
                        blFind = true;
                        Label_cityOthers.text = item.city2;
                        break;
                    }
                }

                if (!blFind)
                {
                    Label_cityOthers.text = string.Empty;
                }

                if (string.IsNullOrEmpty(Label_cityOthers.text))
                {
                    Label_cityOthers.text = Metadata.Config.Item<Metadata.PersonalInfoString>().textSecret;
                }

                switch (sc_item.evaluatelevel)
                {
                    case 1:
                        SlicedSprite_ratingOthers.spriteName = "playRoom_sprite_b43";
                        break;
                    case 2:
                        SlicedSprite_ratingOthers.spriteName = "playRoom_sprite_b17";
                        break;
                    case 3:
                        SlicedSprite_ratingOthers.spriteName = "playRoom_sprite_b16";
                        break;
                    case 4:
                        SlicedSprite_ratingOthers.spriteName = "playRoom_sprite_b15";
                        break;
                    case 5:
                        SlicedSprite_ratingOthers.spriteName = "playRoom_sprite_b14";
                        break;
                    case 6:
                        SlicedSprite_ratingOthers.spriteName = "playRoom_sprite_b13";
                        break;
                }

                NGUITools.SetActive(Sprite_bestAccuracy.gameObject, System.Array.Exists(_item.BestAccuracyRoleIds, i => sc_item.roleid == i));
                NGUITools.SetActive(Sprite_bestCombo.gameObject, System.Array.Exists(_item.BestComboRoleIds, i => sc_item.roleid == i));
                NGUITools.SetActive(P_ui_allcombo_02Other, sc_item.miss_number == 0);
                NGUITools.SetActive(P_ui_allcombo_03Other, sc_item.miss_number == 0);
            }

            // The counter shows only when the room's mode counts as a question mode and its
            // handler is a StarQuestionMode.
            StarQuestionMode loversInfo = null;
            if (GameModeRules.GetInstance().IsQuestion())
            {
                loversInfo = ModeRuleRegistry.GetInstance().GetHandler(RoomState.GetInstance().GetGameMode()) as StarQuestionMode;
            }
            if (loversInfo != null)
            {
                // Answers are looked up by this item's Id, and an Id with no entry shows 0. The
                // number is drawn right-aligned across the two digit sprites, which are then both
                // switched on.
                var num = 0;
                if (loversInfo.answerByQuestion.ContainsKey(_item.Id))
                {
                    num = loversInfo.answerByQuestion[_item.Id];
                }
                UIHelper.SetDigitSpritesPadded(num, SpriteNum, "playRoom_sprite_numA", UIHelper.AlignMode.AlignRight, true);
                for (int i = 0; i < SpriteNum.Length; i++)
                {
                    NGUITools.SetActive(SpriteNum[i], true);
                }
            }
            else
            {
                // Outside question mode, both digit sprites are hidden.
                for (int i = 0; i < SpriteNum.Length; i++)
                {
                    NGUITools.SetActive(SpriteNum[i], false);
                }
            }
        }
    }
}
