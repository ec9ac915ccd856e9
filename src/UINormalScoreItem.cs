/*
 * Fills one row of a score list with another player's result and lets the viewer follow that
 * player. Awake first caches the row's child widgets by name and then attaches the follow-button
 * click handler. OnUpdateItem receives each row's data, keeps it as RoleScoreData in item, and
 * writes the labels, sprites and effect visibility from it. The click handler reads item when
 * clicked, so it acts on whichever data was bound most recently.
 */
using UnityEngine;

public class UINormalScoreItem : UIListItemBase
{
    /// <summary>
    /// Set on every OnUpdateItem call and read later by the follow click handler.
    /// </summary>
    private ListItems.RoleScoreData item;


    private UIImageButton Button_follow;
    private UILabel Label_accuracyOthers;
    private UILabel Label_cityOthers;
    private UILabel Label_comboOthers;
    private UILabel Label_nameOthers;
    private UILabel Label_scoreOthers;
    private UISprite Sprite_rank;
    private UISprite SlicedSprite_ratingOthers;
    private UISprite Sprite_bestAccuracy;
	private UISprite Sprite_bestCombo;

    private GameObject P_ui_allcombo_02;
	private GameObject P_ui_allcombo_03;

    /// <summary>
    /// The components must be cached before _RegisterEvent runs, because it reads Button_follow.
    /// </summary>
    void Awake()
    {
        _InitUIComponent();
        _RegisterEvent();
    }

    /// <summary>
    /// Null-checked lookups leave their field null when a child is missing. The two best sprites,
    /// subdialog_rating and both effect objects are looked up unchecked, so those children must
    /// exist.
    /// </summary>
    void _InitUIComponent()
    {
        Transform tran;

        tran = this.transform.Find("Button_follow");
        if (null != tran)
            Button_follow = tran.GetComponent<UIImageButton>();

        tran = this.transform.Find("Label_accuracyOthers");
        if (null != tran)
            Label_accuracyOthers = tran.GetComponent<UILabel>();

        tran = this.transform.Find("Label_cityOthers");
        if (null != tran)
            Label_cityOthers = tran.GetComponent<UILabel>();

        tran = this.transform.Find("Label_comboOthers");
        if (null != tran)
            Label_comboOthers = tran.GetComponent<UILabel>();

        tran = this.transform.Find("Label_nameOthers");
        if (null != tran)
            Label_nameOthers = tran.GetComponent<UILabel>();

        tran = this.transform.Find("Label_scoreOthers");
        if (null != tran)
            Label_scoreOthers = tran.GetComponent<UILabel>();

        tran = this.transform.Find("Sprite_rank");
        if (null != tran)
            Sprite_rank = tran.GetComponent<UISprite>();

        

        Sprite_bestAccuracy = this.transform.Find("Sprite_bestAccuracy").GetComponent<UISprite>();

        Sprite_bestCombo = this.transform.Find("Sprite_bestCombo").GetComponent<UISprite>();

        Transform tf_rating = this.transform.Find("subdialog_rating");

        // The rating sprite is nested under subdialog_rating rather than directly under this row.
        tran = tf_rating.Find("SlicedSprite_ratingOthers");
        if (null != tran)
            SlicedSprite_ratingOthers = tran.GetComponent<UISprite>();


        P_ui_allcombo_02 = this.transform.Find("P_ui_allcombo_02").gameObject;
        P_ui_allcombo_03 = this.transform.Find("P_ui_allcombo_03").gameObject;

     
    }

    void _RegisterEvent()
    {
        // Assigning onClick replaces any handler already set on that listener rather than adding
        // another one.
        UIEventListener.Get(this.Button_follow.gameObject).onClick = (GameObject g) =>
            {
                ListItems.FriendActionHelper.Follow(item.Avatar.GetPlayerId());
            };
    }

    protected override void OnUpdateItem(DanceGame.ListItemData data)
    {
        // The as-cast yields null for other data types, and the early return then leaves every
        // widget showing the previous row's content.
        item = data as ListItems.RoleScoreData;

        if (null == item)
            return;


        // The rank sprite is shown when rank is at most 3, and the switch names sprites for 0 to
        // 3. A shown rank outside those cases keeps whatever sprite name it had before.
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

        // Accuracy is a fraction scaled to a percent with two decimals, so 0.9567 displays as
        // "95.67%".
        Label_accuracyOthers.text = (item.DanceScore.accuracy * 100).ToString("F2")+"%";

        // Combo and score are truncated by the int cast before display.
        Label_comboOthers.text = ((int)item.DanceScore.combo).ToString(); ;

        Label_nameOthers.text = item.Role.nick;
        // The gender value picks a hex colour string, which is converted to tint the nickname.
        string gender = ActivityControllers.GenderLabels.GetColorHex((Metadata.Gender)item.Role.gender);
        Label_nameOthers.color = ActivityControllers.ColorUtil.HexToColor(gender);

        Label_scoreOthers.text = ((int)item.DanceScore.score).ToString();




        // Linear search of the configured cities, matching city1 against the score's city string
        // and displaying the first match's city2.
        bool isFind = false;
        Metadata.CityConfig cc = Metadata.Config.Item<Metadata.CityConfig>();
        foreach (var rg in cc.cityDatas)
        {
            if (rg.city1.Equals(item.DanceScore.city.getString()))
            {
                isFind = true;
                Label_cityOthers.text = rg.city2;
                break;
            }
        }
        if (!isFind)
            Label_cityOthers.text = string.Empty;

        // Catches both no match and a matched entry whose city2 is empty, showing the configured
        // placeholder text instead.
        if (string.IsNullOrEmpty(Label_cityOthers.text))
        {
            Label_cityOthers.text = Metadata.Config.Item<Metadata.PersonalInfoString>().textSecret;
        }

        // Only levels 1 to 6 set a sprite, and any other value keeps the rating sprite from the
        // previous row.
        switch (item.DanceScore.evaluatelevel)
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

        NGUITools.SetActive(this.Sprite_bestAccuracy.gameObject, item.IsSelected);

        NGUITools.SetActive(this.Sprite_bestCombo.gameObject, item.IsFailed);


        // Both all-combo effects are shown exactly when the score records zero misses.
        NGUITools.SetActive(P_ui_allcombo_02, item.DanceScore.miss_number == 0);
        NGUITools.SetActive(P_ui_allcombo_03, item.DanceScore.miss_number == 0);

    }
}
