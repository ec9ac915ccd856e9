/*
 * Holds a list entry's name, number and icon loader; Refresh releases the icon without reloading
 * it.
 */
using DanceGame;
using App.Layout;

namespace ListItems
{
    public class ItemRecord : ListItemData
    {
        public string Name;
        public TextureLoader Icon;
        public int Number;

        public ItemRecord()
        {
        }

        public void Refresh()
        {
            Icon.Release();
        }
    }
}
