/*
 * Holds a set of buff cards with a default card, a description and a kind, filled from a binary
 * stream in alphabetical field order that includes the inherited id and name. Each card slot has
 * its own presence flag and a type name that the object factory turns into an instance before that
 * card reads its own bytes. Absent slots stay null inside cards.
 */
using System.IO;

namespace Metadata
{
    /// <summary>
    /// 增加卡牌的模板类
    /// </summary>
    [System.Serializable]
    public class BuffSetTemplate : Template
    {
        [System.Serializable]
        public enum Type
        {
            Normal,
            Speed,
            Color,
            Dismiss,
            Hide,
            Reserve
        }

        public string desc;
        public Type type;
        public int defaltCardId;
        public string defaltCarName;

        public BuffCardTemplate[] cards;

        protected override void _Load(BinaryReader reader)
        {
            if (reader.ReadBoolean() == true) {
                var __array_3 = new BuffCardTemplate[reader.ReadInt32()];
                for (int __idx_3 = 0; __idx_3 < __array_3.Length; ++__idx_3) {
                    if (reader.ReadBoolean() == true) {
                        __array_3[__idx_3] = (BuffCardTemplate)SerializeObjectFactory.Create(reader.ReadString());
                        __array_3[__idx_3].Load(reader);
                    }
                }
                cards = __array_3;
            }
            defaltCardId = reader.ReadInt32();
            if (reader.ReadBoolean() == true) {
                defaltCarName = reader.ReadString();
            }
            if (reader.ReadBoolean() == true) {
                desc = reader.ReadString();
            }
            id = reader.ReadInt32();
            if (reader.ReadBoolean() == true) {
                name = reader.ReadString();
            }
            // Type is stored as its member name. Renaming a member breaks older data, because
            // Enum.Parse throws for a name it does not know.
            type = (Type)System.Enum.Parse(typeof (Type), reader.ReadString());
        }
    }
}
