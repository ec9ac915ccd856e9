/// <summary>
/// Wraps a buff template as a shop item typed by its element type.
/// </summary>
class BuffShopItem : ShopItem
{
    public BuffShopItem(Metadata.ShopItemTemplate item, Metadata.BuffTemplate tmp)
        : base(item, tmp)
    {
        if (tmp == null)
        {
            return;
        }

        ItemType = tmp.element_type;
    }
}
