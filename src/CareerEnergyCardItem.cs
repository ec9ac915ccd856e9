/*
 * Career energy card item; Use asks the server to consume exactly one card from its inventory
 * slot, whatever the stack count.
 */
using UnityEngine;
using Gameplay;

public class CareerEnergyCardItem : IvtrItem
{
    public CareerEnergyCardItem(Metadata.CareerEnergyCardTemplate template, int createDate, int expireDate, LANRAREL.Common.Octets data)
        : base(template, createDate, expireDate, data)
    {
    }

    public override void Use()
    {
        ProtocolSender.SendCommand(new LANRAREL.ItemUse
        {
            pos = PosInInventory,
            count = 1
        });
    }
}
