/*
 * Shows the rewards for one VIP level in a modal list and lets the player claim them. ShowDialog
 * stores the level and opens the dialog. OnShowDialog then rebuilds the list from that level's
 * gift bag for the player's gender, and enables the claim button only when
 * VipController.GetAccessState returns 0 for the level. Claiming sends a PlayerVIPAwardGet for the
 * stored level and closes the dialog.
 */
using LANRAREL;
using Metadata;
using UnityEngine;

class UIDialogVipAward : MBDlgBase
{
    public const string DialogName = "dialog_vipAward";
    /// <summary>
    /// Set by ShowDialog before DoModal, so OnShowDialog and the claim handler both see the level
    /// the dialog was opened for.
    /// </summary>
    int viplevel;
    #region Component
    UIListView list_vipAward ;
    UIImageButton Button_back;
    UIImageButton Button_getAward;
    #endregion
    ListItems.VipController _controller;
    VIPConfig _vipConfig = Config.Item<VIPConfig>();
    protected override void OnPostInit()
    {
        _InitUIComponent();
        _RegisterEvent();
        _controller = UIControllerManager.GetUIController<ListItems.VipController>("UIVIPController");
    }

    private void _InitUIComponent()
    {
        list_vipAward = GetDlgItem<UIListView>("list_vipAward");
        list_vipAward.DefaultItemType = "item_vipAward";
        list_vipAward.SetPrefabType<UIVipAwardItem>("item_vipAward");

        Button_getAward = GetDlgItem<UIImageButton>("Button_getAward");
        Button_back = GetDlgItem<UIImageButton>("Button_back");
    }


    private void _RegisterEvent()
    {
        UIEventListener.Get(Button_back.gameObject).onClick += delegate(GameObject g)
        {
            Show(false);
        };
        UIEventListener.Get(Button_getAward.gameObject).onClick += delegate(GameObject g)
        {
            PlayerVIPAwardGet p = new PlayerVIPAwardGet();
            // The request carries the level stored by ShowDialog, and the dialog closes right
            // after sending without waiting for a reply.
            p.vip_level = viplevel;
            Gameplay.ProtocolSender.SendCommand(p);
            Show(false);
        };
    }

    protected override void OnShowDialog()
    {
        // Clearing first stops items from a previously shown level from mixing into this one.
        list_vipAward.RemoveAll();
        Metadata.VIPProp vp = _vipConfig.vips[viplevel];
        var gift_bag = Gameplay.LocalPlayer.GetInstance().CurrentGender() == Gender.Female ? vp.levelup_gift_bag_girl : vp.levelup_gift_bag_boy;
        // If the lookup gives no GiftBagTemplate, the list stays empty but the claim button state
        // below is still set.
        var giftbag = (Template.GetValue(gift_bag)) as GiftBagTemplate;
        if (giftbag != null)
        {
            foreach (var item in giftbag.gifts)
            {
                list_vipAward.AddItem<Gameplay.GiftItemLoadRange>(new Gameplay.GiftItemData(item));
            }
        }
        ActivityControllers.UIHelper.SetChildWidgetsEnabled(Button_getAward.gameObject, ListItems.VipController.GetAccessState(viplevel) == 0 ? true : false, new string[] { "Background", "Label" });
    }

    public void ShowDialog(int viplevel)
    {
        this.viplevel = viplevel;
        DoModal();
    } 
}
