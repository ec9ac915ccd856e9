/*
 * Lets a VIP player pick a chat colour and a name colour and sends both picks to the server.
 * UpdateInfo runs on each show. It rebuilds both lists with one option per VIP level, checks the
 * option that matches the player's stored choice, and wires each option's selection handler to
 * update chatColor or nameColor. Confirm sends both values as privileges 1 and 2, and cancel just
 * closes.
 */
using System;
using Gameplay;
using LANRAREL;
using Metadata;
using UnityEngine;
class UIDialogVipSetting : MBDlgBase
{
    public const string DialogName = "dialog_vipSettings";
    UIListView list_chatColor;
    UIListView list_nameColor;
    UIImageButton Button_cancel;
    UIImageButton Button_confirm;
    VIPConfig _vipConfig = Config.Item<VIPConfig>();
    
    /// <summary>
    /// Both fields are 1-based: 0 means no choice, otherwise the value is one more than the list
    /// index of the selected option. Example: a stored choice of 2 gives chatColor 3, which checks
    /// the option with index 2.
    /// </summary>
    int chatColor;
    int nameColor;
    protected override void OnPostInit()
    {      
        _InitUIComponent();
        _RegisterEvent();
    }

    private void _InitUIComponent()
    {
        list_chatColor = GetDlgItem<UIListView>("list_chatColor");
        list_chatColor.DefaultItemType = "item_chatColor";
        list_chatColor.SetPrefabType<UIVipChatColorSettingItem>("item_chatColor");
        list_chatColor.SetMediator<ColorSelectionHandler>();

        list_nameColor = GetDlgItem<UIListView>("list_nameColor");
        list_nameColor.DefaultItemType = "item_nameColor";
        list_nameColor.SetPrefabType<UIVipNameColorSettingItem>("item_nameColor");
        list_nameColor.SetMediator<ColorSelectionHandler>();

        Button_cancel = GetDlgItem<UIImageButton>("Button_cancel");
        Button_confirm = GetDlgItem<UIImageButton>("Button_confirm");
    }

    private void _RegisterEvent()
    {
        UIEventListener.Get(Button_cancel.gameObject).onClick += delegate(GameObject g)
        {
            Show(false);
        };

        UIEventListener.Get(Button_confirm.gameObject).onClick += delegate(GameObject g)
        {
            PlayerVIPPrivilegeSet p = new PlayerVIPPrivilegeSet();
            // The sent value is the 1-based field cast to sbyte, so it is 0 when nothing is
            // selected.
            p.VIP_privilege_settings.Add(new LANRAREL.Rpcdata.GVIPPrivilege() { privilege_id = 1, privilege_index = (sbyte)chatColor });
            p.VIP_privilege_settings.Add(new LANRAREL.Rpcdata.GVIPPrivilege() { privilege_id = 2, privilege_index = (sbyte)nameColor });
            if (p.VIP_privilege_settings.Count != 0)
            {
                ProtocolSender.SendCommand(p);
            }
            Show(false);
        };
    }

    protected override void OnShowDialog()
    {
        UpdateInfo();
    }

    public void UpdateInfo()
    {
        list_chatColor.RemoveAll();
        list_nameColor.RemoveAll();

        VIPPrivilege vipChat = _vipConfig.privileges[0];
        string[] chatList = LocalPlayer.GetInstance().CurrentGender() == Gender.Female ? vipChat.female_icons : vipChat.male_icons;
        VIPPrivilege vipName = _vipConfig.privileges[1];
        string[] nameList = LocalPlayer.GetInstance().CurrentGender() == Gender.Female ? vipName.female_icons : vipName.male_icons;

        // On a miss TryGetValue leaves the field at 0 (no choice). On a hit the stored 0-based
        // index is made 1-based by the increment.
        chatColor = 0;
        if (LocalPlayer.GetInstance().VipChoices().TryGetValue(0, out chatColor))
        {
            chatColor++;
        }
        nameColor = 0;
        if (LocalPlayer.GetInstance().VipChoices().TryGetValue(1, out nameColor))
        {
            nameColor++;
        }
        // One option per VIP level, so a level-3 player gets options 0 to 2. chatList and nameList
        // must hold at least VipLevel entries, or the indexing below throws.
        for (int i = 0; i < LocalPlayer.GetInstance().VipLevel(); i++)
        {
            // The callback receives the 0-based option value and stores it 1-based, so confirm
            // sends the latest pick without reading the lists again.
            Action<int> cc = (int value) =>
            {
                Debug.Log("SetChatColor " + value);
                chatColor = value + 1;
            };
            // IsChecked compares the index with the 1-based field minus 1. With chatColor 0 it
            // compares against -1, so no option starts checked.
            var v1 = list_chatColor.AddItem<ColorIconDownloader>(new ColorOptionData(i, chatList[i]) { IsChecked = i == chatColor - 1 });
            ((ColorSelectionHandler)v1.GetHandler()).SelectedCallback = cc;

            Action<int> nn = (int value) =>
            {
                Debug.Log("SetNameColor " + value);
                nameColor = value + 1;
            };
            var v2 = list_nameColor.AddItem<ColorIconDownloader>(new ColorOptionData(i, nameList[i]) { IsChecked = i == nameColor - 1 });
            ((ColorSelectionHandler)v2.GetHandler()).SelectedCallback = nn;
        }
    }
}
