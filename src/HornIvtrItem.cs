/*
 * Horn inventory item built from its template; using it does nothing on the client.
 */
using UnityEngine;

internal class HornIvtrItem : IvtrItem
{
    public HornIvtrItem(Metadata.IvtrItemTemplate template, int createDate, int expireDate, LANRAREL.Common.Octets data)
        : base(template, createDate, expireDate, data)
    {
    }

    public override void Use()
    {
    }

}
