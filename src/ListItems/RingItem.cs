/*
 * List entry for one ring: display name, icon texture loader and item id.
 */
namespace ListItems
{
    public class RingItem : DanceGame.ListItemData
    {
        public string Name;
        public global::App.Layout.TextureLoader Icon;
        public int Id;

        public void ReleaseIcon()
        {
            Icon.Release();
        }
    }
}
