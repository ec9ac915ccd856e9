/*
 * Inventory card that enlarges the bag by SlotCount, which is 1, once the player confirms a popup.
 */
using UnityEngine;
using Gameplay;
using ListItems;

internal class ExpandCardIvtrItem : IvtrItem
{
    public ExpandCardIvtrItem(Metadata.IvtrItemTemplate tmp, int createDate, int expireDate, LANRAREL.Common.Octets data)
        : base(tmp, createDate, expireDate, data)
    {
        SlotCount = 1;
        Type = Metadata.ItemType.IT_EXPANDCARD;
    }

    public override void Use()
    {
        Metadata.ItemBagConfig cfg = Metadata.Config.Item<Metadata.ItemBagConfig>();
        string content = string.Format(cfg.will_use_expand_card, SlotCount);
        // The request is sent only from the OK callback, so dismissing the popup changes nothing.
        PopupMessage confirmCtx = SysMessageController.Popup(content, PopupMessage.MessageBoxStyle.Confirm, true);
        confirmCtx.OnOk = (userdata) => 
        {
            // The requested capacity leaves out the inventory offset, e.g. capacity 63 with offset
            // 13 and one slot asks for 51.
            ProtocolSender.SendCommand(new LANRAREL.InventoryEnlarge
            {
                new_capacity = Inventory.GetCapacity() - Inventory.GetOffset() + SlotCount,
            });
        };
    }

    public override void Expire()
    {
    }

    public Metadata.MoneyType MoneyType { get; private set; }

    public int Cash { get; private set; }

    public int SlotCount { get; private set; }
}
