/*
 * Builds a shop item from an inventory template, copying its element type and turning off time
 * selection when the template exists.
 */
using Metadata;
using App.Layout;
using UnityEngine;

class CommonShopItem : ShopItem
{
	public CommonShopItem(Metadata.ShopItemTemplate item, Metadata.IvtrItemTemplate tmp)
		: base(item, tmp)
	{
		if (tmp == null)
		{
			return;
		}
		HasNoTimeSelection = true;
		ItemType = tmp.element_type;
	}
}
