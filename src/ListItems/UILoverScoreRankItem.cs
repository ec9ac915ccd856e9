/*
 * Fills one ranking row for a pair of players. LoverScoreRankData carries the values, and
 * OnUpdateItem copies them into child labels and a slider, which it looks up by name under this
 * row on each update.
 */
using Metadata;

using UnityEngine;

namespace ListItems
{
    internal class LoverScoreRankData : global::DanceGame.ListItemData
    {
        public string LeftName;
        public string RightName;
        public int LeftScore;
        public int RightScore;
        public Gender LeftGender;
        public Gender RightGender;
        public float ProgressValue;
        public int Level;
    }
}

/// <summary>
/// List row for a couple's ranking: two names coloured by gender, two scores and a shared progress
/// bar.
/// </summary>
class UILoverScoreRankItem : UIListItemBase
{
    protected override void OnUpdateItem(global::DanceGame.ListItemData data)
    {
        base.OnUpdateItem(data);
        
        // The as-cast gives null for any other data type. In that case only the base update runs,
        // and the row keeps its previous contents.
        ListItems.LoverScoreRankData sd = data as ListItems.LoverScoreRankData;
        if (sd != null)
        {
            UILabel labelName1 = ExtendedTransform.GetChildByName(this.transform, "Label_name1").
                GetComponent<UILabel>();
            // Each name's gender is mapped to a hex colour string and then turned into a colour,
            // so the two names are tinted separately.
            labelName1.color = ActivityControllers.ColorUtil.HexToColor(ActivityControllers.GenderLabels.GetColorHex(sd.LeftGender));
            labelName1.text = sd.LeftName;

            UILabel labelName2 = ExtendedTransform.GetChildByName(this.transform, "Label_name2").
                GetComponent<UILabel>();
            labelName2.color = ActivityControllers.ColorUtil.HexToColor(ActivityControllers.GenderLabels.GetColorHex(sd.RightGender));
            labelName2.text = sd.RightName;

            ExtendedTransform.GetChildByName(this.transform, "Label_score1")
                .GetComponent<UILabel>().text = sd.LeftScore.ToString();
            
            ExtendedTransform.GetChildByName(this.transform, "Label_score2")
                .GetComponent<UILabel>().text = sd.RightScore.ToString();

            // ProgressValue is written straight into the slider without any clamping.
            ExtendedTransform.GetChildByName(this.transform, "Progress Bar")
                  .GetComponent<UISlider>().sliderValue = sd.ProgressValue;
        }
    }
}
