/*
 * Buff inventory item that keeps its template and asks the server to use the whole stack from its
 * slot.
 */
using UnityEngine;
using Gameplay;

internal class BuffIvtrItem : IvtrItem
{
    private Metadata.BuffTemplate _template;

    public BuffIvtrItem(Metadata.BuffTemplate template, int createDate, int expireDate, LANRAREL.Common.Octets data)
        : base(template, createDate, expireDate, data)
    {
        _template = template;
    }

    public override void Use()
    {
        ProtocolSender.SendCommand(new LANRAREL.ItemUse
        {
            pos = PosInInventory,
            count = Count,
        });
    }

    /// <summary>
    /// Returns false for every template type, so buff items are never auto-used.
    /// </summary>
    public override bool CheckAutoUse()
    {
        if (_template.element_type == Metadata.ItemType.IT_BUFF)
        {
            return false;
        }

        return false;
    }
}
