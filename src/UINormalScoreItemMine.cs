/*
 * Draws the local player's result row from a RoleScoreData, combining the score with room-wide
 * state. Awake finds every label and sprite by child name, most of them without a null guard.
 * OnUpdateItem refreshes the buff area through UIScoreListRoot and fills rank, accuracy, combo,
 * name, score, coin and experience. It reads the star reward from the room's player pairs and
 * turns room rates and buff ratios into multipliers. Those multipliers decide which bonus labels
 * or disabled sprites appear. Judge counts come from the avatar as a StarPlayer, and the rating,
 * best marks and full-combo effects finish the row. No click handlers are attached.
 */
using UnityEngine;
using BattleBuffType = Activities.BuffKey;

/// <summary>
/// The local player's result row, adding reward amounts, multiplier labels and per-grade judge
/// counts to the common fields.
/// </summary>
public class UINormalScoreItemMine : UIListItemBase
{
    /// <summary>
    /// Replaced on each update that carries a RoleScoreData and left as it was when the data has
    /// another type.
    /// </summary>
    private ListItems.RoleScoreData item;

    private UILabel Label_accuracyMine;
    private UILabel Label_comboMine;
    private UILabel Label_nameMine;
    private UILabel Label_scoreMine;
    private UISprite Sprite_rank;


    /// <summary>
    /// Visible whenever the VIP system is open, whatever the rate.
    /// </summary>
    private UISprite Sprite_vip1;
    private UISprite Sprite_vip2;
    private UILabel Label_coinNumber;
    private UILabel Label_expNumber;
    private UILabel Label_starNumber;

    /// <summary>
    /// Visible only for a rate above 1 while the VIP system is open. Each shows its full multiplier
    /// as a percentage.
    /// </summary>
    private UILabel Label_coinVipPrivilege;
    private UILabel Label_expVipPrivilege;

    /// <summary>
    /// Visible when the matching buff multiplier exceeds 1. The no-card labels below are shown in
    /// exactly the opposite case.
    /// </summary>
    private UILabel Label_doubleCoin;
    private UILabel Label_doubleExp;
    private UILabel Label_doubleStar;

    private UILabel Label_noCoinCard;
    private UILabel Label_noExpCard;
    private UILabel Label_noStarCard;

    /// <summary>
    /// Judge count labels under subdialog_rating.
    /// </summary>
    private UILabel Label_coolNumber;
    private UILabel Label_goodNumber;
    private UILabel Label_missNumber;
    private UILabel Label_perfectNumber;

    /// <summary>
    /// Disabled overlays for the experience, coin and star bonuses, in that order. Each is shown
    /// when no buff raises its bonus above 1.
    /// </summary>
    private UISprite Sprite3_disabled;
    private UISprite Sprite4_disabled;
    private UISprite Sprite5_disabled;

    /// <summary>
    /// vip1 pairs with the experience rate and vip2 with the coin rate. The disabled version shows
    /// when its rate is not above 1 and the VIP system is open.
    /// </summary>
    private UISprite Sprite_vip1_disabled;
    private UISprite Sprite_vip2_disabled;

    private UISprite SlicedSprite_ratingMine;
    private UISprite Sprite_bestAccuracy;
	private UISprite Sprite_bestCombo;

	/// <summary>
	/// Both effects follow the same no-miss test in OnUpdateItem.
	/// </summary>
	private GameObject P_ui_allcombo_01;
	private GameObject P_ui_allcombo_03;

    /// <summary>
    /// Only component lookup runs here, so the row has no follow button handler.
    /// </summary>
    void Awake()
    {
        _InitUIComponent();
    }


    void _InitUIComponent()
    {
        Transform tran;

        // The lookups down to Sprite_rank are guarded: a missing child leaves that field null
        // instead of stopping Awake.
        tran = this.transform.Find("Label_accuracyMine");
        if (null != tran)
            Label_accuracyMine = tran.GetComponent<UILabel>();

        tran = this.transform.Find("Label_comboMine");
        if (null != tran)
            Label_comboMine = tran.GetComponent<UILabel>();

        tran = this.transform.Find("Label_nameMine");
        if (null != tran)
            Label_nameMine = tran.GetComponent<UILabel>();

        tran = this.transform.Find("Label_scoreMine");
        if (null != tran)
            Label_scoreMine = tran.GetComponent<UILabel>();

        

        tran = this.transform.Find("Sprite_rank");
        if (null != tran)
            Sprite_rank = tran.GetComponent<UISprite>();

       
        // From here on no lookup is guarded. A missing child throws, and every field assigned
        // after it stays null.
        Sprite_bestAccuracy = this.transform.Find("Sprite_bestAccuracy").GetComponent<UISprite>();

        Sprite_bestCombo = this.transform.Find("Sprite_bestCombo").GetComponent<UISprite>();

        // The rating subtree holds the four judge count labels and the rating sprite.
        Transform tf_rating = this.transform.Find("subdialog_rating");

        Label_coolNumber = tf_rating.Find("Label_coolNumber").GetComponent<UILabel>();
        Label_goodNumber = tf_rating.Find("Label_goodNumber").GetComponent<UILabel>();
        Label_missNumber = tf_rating.Find("Label_missNumber").GetComponent<UILabel>();
        Label_perfectNumber = tf_rating.Find("Label_perfectNumber").GetComponent<UILabel>();
        SlicedSprite_ratingMine = tf_rating.Find("SlicedSprite_ratingMine").GetComponent<UISprite>();

        // Every reward child is looked up without a guard, so each must exist in the prefab.
        Transform tf_reward = this.transform.Find("subdialog_reward");

        Label_coinNumber = tf_reward.Find("Label_coinNumber").GetComponent<UILabel>();
        Label_expNumber = tf_reward.Find("Label_expNumber").GetComponent<UILabel>();
        Label_starNumber = tf_reward.Find("Label_starNumber").GetComponent<UILabel>();

        Label_coinVipPrivilege = tf_reward.Find("Label_coinVipPrivilege").GetComponent<UILabel>();
        Label_expVipPrivilege = tf_reward.Find("Label_expVipPrivilege").GetComponent<UILabel>();

        Label_doubleCoin = tf_reward.Find("Label_doubleCoin").GetComponent<UILabel>();
        Label_doubleExp = tf_reward.Find("Label_doubleExp").GetComponent<UILabel>();
        Label_doubleStar = tf_reward.Find("Label_doubleStar").GetComponent<UILabel>();

        Label_noCoinCard = tf_reward.Find("Label_noCoinCard").GetComponent<UILabel>();
        Label_noExpCard = tf_reward.Find("Label_noExpCard").GetComponent<UILabel>();
        Label_noStarCard = tf_reward.Find("Label_noStarCard").GetComponent<UILabel>();

        Sprite3_disabled = tf_reward.Find("Sprite3_disabled").GetComponent<UISprite>();
        Sprite4_disabled = tf_reward.Find("Sprite4_disabled").GetComponent<UISprite>();
        Sprite5_disabled = tf_reward.Find("Sprite5_disabled").GetComponent<UISprite>();

        Sprite_vip1_disabled = tf_reward.Find("Sprite_vip1_disabled").GetComponent<UISprite>();
        Sprite_vip2_disabled = tf_reward.Find("Sprite_vip2_disabled").GetComponent<UISprite>();

        Sprite_vip1 = tf_reward.Find("Sprite_vip1").GetComponent<UISprite>();
        Sprite_vip2 = tf_reward.Find("Sprite_vip2").GetComponent<UISprite>();

		// The full-combo effects sit directly under the row, outside both subtrees.
		P_ui_allcombo_01 = this.transform.Find("P_ui_allcombo_01").gameObject;
		P_ui_allcombo_03 = this.transform.Find("P_ui_allcombo_03").gameObject;

    }

    protected override void OnUpdateItem(DanceGame.ListItemData data)
    {
        // Data of any other type leaves the row showing what it showed before.
        item = data as ListItems.RoleScoreData;

        if (null == item)
            return;

        // The buff area is refreshed through UIScoreListRoot on each update, and only if
        // subdialog_reward is found.
        Transform tfs = this.transform.Find("subdialog_reward");

        if (null != tfs)
            UIScoreListRoot.UpdateBuffUI(tfs);

        // The badge is visible for ranks up to 3, and ranks 0 to 3 each pick a sprite. Any higher
        // rank hides it.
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

        // Example: accuracy 0.9 shows "90.00%".
        Label_accuracyMine.text = (item.DanceScore.accuracy * 100).ToString("F2") + "%";

        Label_comboMine.text = ((int)item.DanceScore.combo).ToString();

        Label_nameMine.text = item.Role.nick;
        string gender = ActivityControllers.GenderLabels.GetColorHex((Metadata.Gender)item.Role.gender);
        Label_nameMine.color = ActivityControllers.ColorUtil.HexToColor(gender);

        Label_scoreMine.text = ((int)item.DanceScore.score).ToString();
        // Rewards are cast to int and prefixed with a plus, so a coin value of 35.7 reads "+35".
        Label_coinNumber.text = "+" + ((int)item.DanceScore.coin).ToString();
        Label_expNumber.text = "+" + ((int)item.DanceScore.exp).ToString();


        // Pair keys are one-based: key 2 gives the star reward shown, key 1 is read into bingo_pro
        // but not displayed here.
        int bingo = 0;
        int bingo_pro = 0;

        // Example: pairs {key 1 → 4, key 2 → 9} give bingo_pro 4 and bingo 9, so the label reads
        // "+9". A later pair with the same key overwrites an earlier one, and with no key 2 the
        // label reads "+0".
        foreach (LANRAREL.Rpcdata.GPair gp in Gameplay.RoomState.GetInstance().GetPlayerPairs())
        {
            if (gp.key - 1 == 1)
            {
                bingo = gp.value;
            }
            else if (gp.key - 1 == 0)
            {
                bingo_pro = gp.value;
            }
        }

        Label_starNumber.text = "+" + bingo.ToString();


        // A multiplier stays 0 when no buff of its type is present, and the checks below treat
        // that the same as having no bonus.
        float fAddExp = 0;
        float fAddCoin = 0;
        float fAddStar = 0;


        // Room rates are stored as extra fractions; a positive rate becomes a multiplier, so 0.5
        // becomes 1.5, while 0 stays 0.
        float ef1 = 0.0f;
        float ef2 = 0.0f;

        Gameplay.RoomState user_m = Gameplay.RoomState.GetInstance();

        // The speed rate drives the experience multiplier and the score rate drives the coin
        // multiplier, as the label assignments below show.
        ef1 = user_m.GetSpeedRate();
        if (ef1 > 0)
            ef1 += 1;

        ef2 = user_m.GetScoreRate();
        if (ef2 > 0)
            ef2 += 1;


        float ef3 = user_m.GetItemRate();
        if (ef3 > 0)
            ef3 += 1;

        float ef4 = user_m.GetDropRate();
        if (ef4 > 0)
            ef4 += 1;


        // Multiplier labels and sprites are shown only when LocalPlayer.IsVipSystemOpen() is true; a rate
        // above 1 shows the label, otherwise the disabled sprite.
        NGUITools.SetActive(Label_coinVipPrivilege.gameObject, ef2 > 1 && Gameplay.LocalPlayer.IsVipSystemOpen());
        NGUITools.SetActive(Label_expVipPrivilege.gameObject, ef1 > 1 && Gameplay.LocalPlayer.IsVipSystemOpen());

        NGUITools.SetActive(this.Sprite_vip1_disabled.gameObject, ef1 <= 1 && Gameplay.LocalPlayer.IsVipSystemOpen());
        NGUITools.SetActive(this.Sprite_vip2_disabled.gameObject, ef2 <= 1 && Gameplay.LocalPlayer.IsVipSystemOpen());

        // The VIP icons depend only on whether the VIP system is open, not on the rates.
        NGUITools.SetActive(this.Sprite_vip1.gameObject, Gameplay.LocalPlayer.IsVipSystemOpen());
        NGUITools.SetActive(this.Sprite_vip2.gameObject, Gameplay.LocalPlayer.IsVipSystemOpen());

        // Text shows the full multiplier, so a rate of 0.5 reads "150%"; with no rate it reads
        // "0%".
        Label_coinVipPrivilege.text = ((int)(ef2 * 100)).ToString() + "%";
        // Example: speed rate 0.25 gives ef1 1.25 and the label "125%". The cast truncates, so a
        // multiplier of 1.239 reads "123%".
        Label_expVipPrivilege.text = ((int)(ef1 * 100)).ToString() + "%";




        // Buff ratios are percentages turned into multipliers, so 20 becomes 1.2; a later buff of
        // the same type overwrites an earlier one.
        foreach (LANRAREL.Rpcdata.Buff buff in user_m.GetBuffs())
        {
            // The cast result is used without a check, so every buff itemid must map to a
            // BuffTemplate.
            Metadata.BuffTemplate bt =
                Metadata.Template.GetValue(buff.itemid) as Metadata.BuffTemplate;

            // Buffs of any other type are skipped. Example: an ADD_COIN buff with inc_ratio 50
            // gives fAddCoin 1.5.
            if (bt.buff_type == (int)BattleBuffType.ADD_EXP)
            {
                fAddExp = bt.inc_ratio;
                if (fAddExp > 0)
                    fAddExp = 1 + fAddExp / 100;

            }
            else if (bt.buff_type == (int)BattleBuffType.ADD_COIN)
            {
                fAddCoin = bt.inc_ratio;
                if (fAddCoin > 0)
                    fAddCoin = 1 + fAddCoin / 100;

            }
            else if (bt.buff_type == (int)BattleBuffType.ADD_STAR)
            {
                fAddStar = bt.inc_ratio;
                if (fAddStar > 0)
                    fAddStar = 1 + fAddStar / 100;

            }
        }

        // Each bonus shows its double label when the multiplier exceeds 1, else the no-card label
        // and disabled sprite.
        NGUITools.SetActive(this.Label_doubleExp.gameObject, fAddExp > 1);
        // Each pair of conditions is complementary, so exactly one of the two labels shows for
        // every bonus.
        NGUITools.SetActive(this.Label_noExpCard.gameObject, fAddExp <= 1);

        NGUITools.SetActive(this.Label_doubleCoin.gameObject, fAddCoin > 1);
        NGUITools.SetActive(this.Label_noCoinCard.gameObject, fAddCoin <= 1);

        NGUITools.SetActive(this.Label_doubleStar.gameObject, fAddStar > 1);
        NGUITools.SetActive(this.Label_noStarCard.gameObject, fAddStar <= 1);

        NGUITools.SetActive(this.Sprite3_disabled.gameObject, fAddExp <= 1);
        NGUITools.SetActive(this.Sprite4_disabled.gameObject, fAddCoin <= 1);
        NGUITools.SetActive(this.Sprite5_disabled.gameObject, fAddStar <= 1);




        // The avatar must be a StarPlayer; its judge counts are indexed perfect, cool, good, miss.
        DanceGame.StarPlayer starPlayer = item.Avatar as DanceGame.StarPlayer;

        Label_perfectNumber.text = starPlayer.JudgeCountsByGrade()[0].ToString();
        Label_coolNumber.text = starPlayer.JudgeCountsByGrade()[1].ToString();
        Label_goodNumber.text = starPlayer.JudgeCountsByGrade()[2].ToString();
        Label_missNumber.text = starPlayer.JudgeCountsByGrade()[3].ToString();

        // Levels outside 1 to 6 keep the rating sprite this row showed last.
        switch (item.DanceScore.evaluatelevel)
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

        // The best-accuracy mark follows IsSelected and the best-combo mark follows IsFailed, both
        // read from the item.
        NGUITools.SetActive(this.Sprite_bestAccuracy.gameObject, item.IsSelected);

        NGUITools.SetActive(this.Sprite_bestCombo.gameObject, item.IsFailed);

		// Both effects appear only for a run with no misses.
		NGUITools.SetActive(P_ui_allcombo_01, item.DanceScore.miss_number == 0);
		NGUITools.SetActive(P_ui_allcombo_03, item.DanceScore.miss_number == 0);

    }
}
