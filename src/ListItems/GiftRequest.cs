/*
 * List item data carrying a shop category in its Gift field.
 */
namespace ListItems
{
	public class GiftRequest : global::DanceGame.ListItemData 
    {
        public ShopController.ShopCategory Gift;
	}
}
