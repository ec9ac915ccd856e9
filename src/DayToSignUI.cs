/*
 * Renders one day cell of a daily sign-in list. It shows the day number and picks a mark sprite by
 * comparing the day with the activity's current sign index, which it reaches through the parent
 * list's SignStateGroup controller.
 */
using UnityEngine;
using Activities;
using DanceGame;
public class DayToSignUI : UIListItemBase {
    private UISprite spriteMark;
    private UILabel labelDay;
    public DayToSignUI()
    {

    }
    /// <summary>
    /// Looks the child label and sprite up once; a non-null labelDay marks them as found.
    /// </summary>
    private void FindUI()
    {
        if (labelDay == null)
        {
            labelDay = transform.Find("Label").GetComponent <UILabel>();
            spriteMark = transform.Find("Sprite (common_sprite_a155)").GetComponent<UISprite>();
        }
    }
    protected override void OnUpdateItem(ListItemData data)
    {
        DailySignActivity.DailySignDay item = data as DailySignActivity.DailySignDay;
        FindUI();
        if (item != null)
        {
            ListItems.SignStateGroup cont = Parent.Controller as ListItems.SignStateGroup;
            // Day is zero-based, so Day 0 displays as 1.
            labelDay.text = (item.Day + 1).ToString();
            // Days after the current index hide the mark. Up to it, signed days, the unsigned
            // current day and unsigned past days each get their own sprite.
            if (item.Day <= cont.GetSignActivity().GetCurrentSignIndex())
            {
                spriteMark.gameObject.SetActive(true);
                if (item.IsSigned)
                {
                    spriteMark.spriteName = "common_sprite_a155";
                }
                else if (item.Day == cont.GetSignActivity().GetCurrentSignIndex())
                {
                    spriteMark.spriteName = "common_sprite_a153";
                }
                else
                    spriteMark.spriteName = "common_sprite_a154";
            }
            else
            {
                spriteMark.gameObject.SetActive(false);
            }
        }
    }
}
