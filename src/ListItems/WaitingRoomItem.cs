/*
 * List item data that carries only a single long index value.
 */
using UnityEngine;
namespace ListItems
{
    public class WaitingRoomItem : DanceGame.ListItemData
    {
        public long ItemIndex;
    }
}
