/*
 * Renders one VIP level row in the privilege list: the level badge, up to five privilege names
 * with star markers, a gift box that opens that level's award, and labels for the award state.
 * Controls are found on the first update. After that, each update fills them from the row's
 * VipLevelItemData and the VIPString config.
 */
using System;
using DanceGame;
using Gameplay;
using ListItems;
using UnityEngine;

public class UIVipShowItem : UIListItemBase
{
    /// <summary>
    /// Number of privilege label and star slots each row provides.
    /// </summary>
    private const int PRIVILEGE_NUM = 5;

    private VipLevelItemData item;
    private UIImageButton Button_giftBox;
    private UISprite spritevip1;
    private UISprite spritevip2;
    private UILabel[] Label_privilege;
    private UISprite[] Sprite_star;
    private GameObject Label_availaible;
    private GameObject Label_got;
    private Metadata.VIPString _vipString = Metadata.Config.Item<Metadata.VIPString>();

    private bool firstupdate = true;

    private void _InitUIComponent()
    {
        Button_giftBox = transform.Find("Button_giftBox").GetComponent<UIImageButton>();
        spritevip1 = Button_giftBox.transform.Find("Sprite (common_maniMenu_button_a09_adorn07)").GetComponent<UISprite>();
        // Reads item when clicked, so it opens the award for the level the row shows at that
        // moment.
        UIEventListener.Get(Button_giftBox.gameObject).onClick += (GameObject g) =>
        {
            UIControllerManager.GetUIController<VipController>("UIVIPController").ShowVipAward(item.Level);
        };
        // Same child name as the sprite under the gift box but looked up under the row itself;
        // both get the level sprite.
        spritevip2 = transform.Find("Sprite (common_maniMenu_button_a09_adorn07)").GetComponent<UISprite>();
        Transform privilegeGroup = transform.Find("ctrlgroup_prrivileges");
        Label_privilege = new UILabel[PRIVILEGE_NUM];
        for (int i = 0; i < PRIVILEGE_NUM; i++)
        {
            Label_privilege[i] = privilegeGroup.Find("Label_privilege" + (i + 1)).GetComponent<UILabel>();
        }
        Sprite_star = new UISprite[PRIVILEGE_NUM];
        for (int i = 0; i < PRIVILEGE_NUM; i++)
        {
            Sprite_star[i] = privilegeGroup.Find("Sprite_star" + (i + 1)).GetComponent<UISprite>();
        }
        Label_availaible = transform.Find("Label_availaible").gameObject;
        Label_got = transform.Find("Label_got").gameObject;
    }

    protected override void OnUpdateItem(ListItemData data)
    {
        if (firstupdate)
        {
            _InitUIComponent();
            firstupdate = false;
        }
        item = data as VipLevelItemData;
        if (item != null)
        {
            string spriteName = "common_vip_sprite_a" + item.Level;
            spritevip2.spriteName = spriteName;
            spritevip1.spriteName = spriteName;
            // Each entry is an index into allprivilegename.
            int[] privileges = _vipString.privilegePerLevel[item.Level];
            // Fills only as many slots as both sides have: 3 privileges fill slots 0 to 2, while 7
            // fill all five and drop the last two.
            for (int i = 0; i < Math.Min(PRIVILEGE_NUM, privileges.Length); i++)
            {
                NGUITools.SetActive(Label_privilege[i].gameObject, true);
                NGUITools.SetActive(Sprite_star[i].gameObject, true);
                Label_privilege[i].text = _vipString.allprivilegename[privileges[i]];
            }
            // Hides the slots past the list; with 5 or more privileges this loop does nothing.
            for (int i = privileges.Length; i < PRIVILEGE_NUM; i++)
            {
                NGUITools.SetActive(Label_privilege[i].gameObject, false);
                NGUITools.SetActive(Sprite_star[i].gameObject, false);
            }
            // State 0 shows the available label, 2 shows the got label and 1 hides both; any other
            // value leaves them unchanged.
            switch (VipController.GetAccessState(item.Level))
            {
                case 0:
                    NGUITools.SetActive(Label_availaible, true);
                    NGUITools.SetActive(Label_got, false);
                    break;
                case 1:
                    NGUITools.SetActive(Label_availaible, false);
                    NGUITools.SetActive(Label_got, false);
                    break;
                case 2:
                    NGUITools.SetActive(Label_availaible, false);
                    NGUITools.SetActive(Label_got, true);
                    break;
            }
        }
    }
}
