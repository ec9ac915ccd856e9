/*
 * List row data that holds one item-bag subcategory for the category list.
 */
using UnityEngine;

namespace ActivityControllers
{
	public class InventoryCategoryItemData : DanceGame.ListItemData {
		public ItemBagController.ItemSubCategory Category;
	}
}
