/*
 * Maps a combination of own player type, world, relationship, own club state and target type to
 * the list of functions a popup menu offers. It is loaded from a binary stream in alphabetical
 * field order, with every enum stored as its member name.
 */
using System.IO;

namespace Metadata
{
    /// <summary>
    /// 弹出菜单的模板
    /// </summary>
    [System.Serializable]
    public class PopupListTemplate : Template
    {      
        public PopList.RoomPlayerType playerType;
        public WorldType worldType;
        public PopList.RelaionshipType relationshipType;
        public PopList.ClubState selfClubState;
        public PopList.RoomPlayerType targetType;
        public PopList.FunctionType[] content;

        protected override void _Load(BinaryReader reader)
        {
            if (reader.ReadBoolean() == true) {
                // Enum elements are value types, so unlike object arrays these slots have no
                // per-element presence flag: the count is followed directly by that many name
                // strings.
                var __array_3 = new PopList.FunctionType[reader.ReadInt32()];
                for (int __idx_3 = 0; __idx_3 < __array_3.Length; ++__idx_3) {
                    __array_3[__idx_3] = (PopList.FunctionType)System.Enum.Parse(typeof (PopList.FunctionType), reader.ReadString());
                }
                content = __array_3;
            }
            id = reader.ReadInt32();
            if (reader.ReadBoolean() == true) {
                name = reader.ReadString();
            }
            // playerType and targetType share one enum type but are stored and parsed as two
            // separate strings.
            playerType = (PopList.RoomPlayerType)System.Enum.Parse(typeof (PopList.RoomPlayerType), reader.ReadString());
            relationshipType = (PopList.RelaionshipType)System.Enum.Parse(typeof (PopList.RelaionshipType), reader.ReadString());
            selfClubState = (PopList.ClubState)System.Enum.Parse(typeof (PopList.ClubState), reader.ReadString());
            targetType = (PopList.RoomPlayerType)System.Enum.Parse(typeof (PopList.RoomPlayerType), reader.ReadString());
            worldType = (WorldType)System.Enum.Parse(typeof (WorldType), reader.ReadString());
        }
    }
}
