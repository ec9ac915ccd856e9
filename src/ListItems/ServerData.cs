/*
 * Row data for sub-server and server-address lists; each index field starts at -1.
 */
using DanceGame;

namespace ListItems
{
    public class SubServerData : ListItemData
    {
        public Metadata.ServerAddress.SubServer Info;
        public int ChosenIndex = -1;
        public int SlotIndex = -1;
    }

    public class ServerData : ListItemData
    {
        public Metadata.ServerAddress Address;
        public int ServerIndex = -1;
    }
}
