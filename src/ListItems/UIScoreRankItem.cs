/*
 * Fills one score-ranking row. ScoreRankData carries the values, and OnUpdateItem writes the name,
 * score and combo into labels it finds by name, then chooses or hides a rank sprite.
 */
using Metadata;

using UnityEngine;

namespace ListItems
{
    internal class ScoreRankData : global::DanceGame.ListItemData
    {
        public string PlayerName;
        public int Score;
        public int Combo;
        public int Rank;
    }
}

/// <summary>
/// List row for a player's score ranking: name, score, combo and a rank icon for the top four.
/// </summary>
class UIScoreRankItem : UIListItemBase
{
    protected override void OnUpdateItem(global::DanceGame.ListItemData data)
    {
        base.OnUpdateItem(data);

        // Data of any other type leaves the row unchanged apart from the base update.
        ListItems.ScoreRankData sd = data as ListItems.ScoreRankData;
        if (sd != null)
        {
            ExtendedTransform.GetChildByName(this.transform, "playerName_01")
                .GetComponent<UILabel>().text = sd.PlayerName;
            
            // Score and combo are shown as the plain ToString() of the ints, with no grouping or
            // padding.
            ExtendedTransform.GetChildByName(this.transform, "score_01")
                .GetComponent<UILabel>().text = sd.Score.ToString();
            
            ExtendedTransform.GetChildByName(this.transform, "combo_01")
                .GetComponent<UILabel>().text = sd.Combo.ToString();

            UISprite rankIcon = ExtendedTransform.GetChildByName(this.transform, "SlicedSprite_rank") 
                .GetComponent<UISprite>();
            rankIcon.gameObject.SetActive(true);
            // Only ranks 1 to 4 get a sprite. A rank of 0, a negative rank or one above 4 falls to
            // the default case, and the icon is hidden.
            switch (sd.Rank)
            {
                case 1: rankIcon.spriteName = "common_sprite_a51";  break;     
                case 2: rankIcon.spriteName = "common_sprite_a52";  break;     
                case 3: rankIcon.spriteName = "common_sprite_a53"; break;     
                case 4:  rankIcon.spriteName = "common_sprite_a54"; break;     
                // Ranks above 4 hide the icon; it is activated again above for each update.
                default:  rankIcon.gameObject.SetActive(false); break;                                   
            }
        }
    }
}
