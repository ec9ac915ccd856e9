/*
 * List data carrying one VIP level for a privilege row.
 */
using DanceGame;

namespace Gameplay
{
    public class VipLevelItemData : ListItemData
    {
        public readonly int Level;

        public VipLevelItemData(int level)
        {
            this.Level = level;
        }
    }
}
