/*
 * Draws one subchapter entry from a ChapterController.SubchapterEntry with its title and medal
 * icons. Clicking the button asks the chapter controller to open that subchapter.
 */
using UnityEngine;
using ActivityControllers;
using DanceGame;

public class UISubchapterLockItem : UIListItemBase
{
    UILabel Label_name;
    UISprite[] spriteMedals;

    void FindCtrl()
    {
        if (Label_name == null)
        {
            Label_name = transform.Find("Button/Label").GetComponent<UILabel> ();
            // Slots 0 and 1 hold the small medals and slot 2 the big one, in the order passed to
            // ShowBadgeIcon with item.Badges.
            spriteMedals = new UISprite[3];
            spriteMedals[0] = transform.Find("ctrlgroup_medals/Sprite_medalSmall1").GetComponent<UISprite>();
            spriteMedals[1] = transform.Find("ctrlgroup_medals/Sprite_medalSmall2").GetComponent<UISprite>();
            spriteMedals[2] = transform.Find("ctrlgroup_medals/Sprite_medalBig").GetComponent<UISprite>();
            UIEventListener.Get(transform.Find("Button").gameObject).onClick = OnClickMe;
        }
    }

    void OnClickMe(GameObject go)
    {
        // Reads the bound entry at click time, so the handler attached once follows whatever entry
        // the item currently shows.
        ChapterController.SubchapterEntry data = Proxy.Data as ChapterController.SubchapterEntry;
        if (data != null)
        {
            ChapterController uic = UIControllerManager.GetUIController<ChapterController>("UIChapterController");
            uic.SetSubchapterOpen(data.Id);
        }
    }

    protected override void OnUpdateItem(ListItemData data)
    {
        FindCtrl();
        ChapterController.SubchapterEntry item = data as ChapterController.SubchapterEntry;
        if (item != null)
        {
            Label_name.text = item.Summary + " " + item.Name;
            UIChapterRoot.ShowBadgeIcon(spriteMedals, item.Badges);
            // Unlocked entries get the proxy's prefab name set to item_levelSmall, and locked
            // entries keep theirs.
            if (item.IsUnlocked)
            {
                Proxy.PrefabName = "item_levelSmall";
            }
        }
    }
}
