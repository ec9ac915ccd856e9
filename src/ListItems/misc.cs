/*
 * Holds list-row data that carries either one game helper element or one game helper category.
 */
using UnityEngine;
namespace ListItems
{
    internal class GameHelperElementItem : DanceGame.ListItemData
    {
        public Metadata.GameHelperElement Element;

    }

    internal class GameHelperCategoryItem : DanceGame.ListItemData
    {
        public Metadata.GameHelperCategory Category;

    }
}
