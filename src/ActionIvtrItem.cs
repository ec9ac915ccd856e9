/*
 * Inventory item of type IT_ACTION built from a template; using or expiring it does nothing on the
 * client.
 */
using UnityEngine;

internal class ActionIvtrItem : IvtrItem
{
    public ActionIvtrItem(Metadata.IvtrItemTemplate tmp, int createDate, int expireDate, LANRAREL.Common.Octets data)
        : base(tmp, createDate, expireDate, data)
    {
        Type = Metadata.ItemType.IT_ACTION;
    }

    public override void Use()
    {
    }

    public override void Expire()
    {
    }
}
