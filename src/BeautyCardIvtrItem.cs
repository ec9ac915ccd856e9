/*
 * Beauty card inventory item whose type comes from the template's element_type; using or expiring
 * it does nothing here.
 */
using UnityEngine;

internal class BeautyCardIvtrItem : IvtrItem
{
    public BeautyCardIvtrItem(Metadata.IvtrItemTemplate template, int createDate, int expireDate, LANRAREL.Common.Octets data)
        : base(template ,createDate, expireDate, data)
    {
        Type = template.element_type;
    }

    public override void Use()
    {
    }

    public override void Expire()
    {
    }
}
