/*
 * Gift bag inventory item that opens through a server item-use request, with the count and the
 * chosen gift depending on the bag type.
 */
using System;
using UnityEngine;
using Gameplay;
using ActivityControllers;

internal class GiftBagIvtrItem : IvtrItem
{
    private Metadata.GiftBagTemplate _template;
    private UIAtlas _loadingAtlas;
    private string _loadingSpriteName;

    public GiftBagIvtrItem(Metadata.GiftBagTemplate template, int createDate, int expireDate, LANRAREL.Common.Octets data)
        : base(template, createDate, expireDate, data)
    {
        Capacity = 1;
        Type = template.element_type;
        _template = template;
        // -1 means no gift has been chosen yet.
        SelectGiftID = -1;
    }

    public override void Use()
    {
        if (Type != Metadata.ItemType.IT_GIFT_BAG_SELECT)
        {
            LANRAREL.ItemUse cmd = new LANRAREL.ItemUse();
            cmd.pos = PosInInventory;
            // Ordinary bags open the whole stack in one request; other non-select bags open one.
            if (Type == Metadata.ItemType.IT_GIFT_BAG_ORDINARY)
            {
                cmd.count = Count;
            }
            else
            {
                cmd.count = 1;
            }
            ProtocolSender.SendCommand(cmd);
        }
        else
        {
            // A select bag takes two steps: with no choice it opens the gift list for this slot,
            // and once SelectGiftID holds a choice it sends it in reserved1 and resets to -1.
            if (SelectGiftID >= 0)
            {
                UnityEngine.Debug.Log("Select Gift " + SelectGiftID);
                ProtocolSender.SendCommand(new LANRAREL.ItemUse
                {
                    pos = PosInInventory,
                    reserved1 = SelectGiftID,
                    count = 1,
                });
                SelectGiftID = -1;
            }
            else
            {
                GiftBagController ctrller = UIControllerManager.GetUIController<GiftBagController>("UIGiftbagController");
                ctrller.LoadGifts(PosInInventory);
            }
        }
    }

    public override bool CheckAutoUse()
    {
        // Auto-use needs all four: an ordinary bag, auto_use set, a matching or both-gender bag,
        // and open_level at most the player's displayed level; e.g. open_level 10 at level 9 gives
        // false.
        if (_template.element_type == Metadata.ItemType.IT_GIFT_BAG_ORDINARY)
        {
            if (_template.auto_use != 0)
            {
                if (_template.gender == Metadata.Gender.Both || _template.gender == LocalPlayer.GetInstance().CurrentGender())
                {
                    if (_template.open_level <= LocalPlayer.GetInstance().DisplayLevel())
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    public int SelectGiftID { get; set; }
}
