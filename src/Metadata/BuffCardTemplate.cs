/*
 * Describes one buff card and rebuilds it from a binary stream. Fields are read in alphabetical
 * name order. The name string and the nested parent set each come after a presence flag. The
 * parent is created from a stored type name through the object factory, then loads itself from the
 * same stream.
 */
using System.IO;

namespace Metadata
{
    [System.Serializable]
    public class BuffCardTemplate : SerializableMetadata
    {
        [System.Serializable]
        public enum Color
        {
            Normal,
            White,
            MultiColor,
            Colorful
        }

        public BuffSetTemplate parent;
        public int id;
        public float car_effect;
        public string name;
        
        /// <summary>
        /// 解锁该卡牌需要的能量
        /// </summary>
        public int card_consume;

        /// <summary>
        /// 解锁该卡牌赠送的星币
        /// </summary>
        public int card_bonus;

        /// <summary>
        /// The true initializer never survives a load, because _Load always overwrites it with the
        /// stored boolean.
        /// </summary>
        public bool isopen = true;

        protected override void _Load(BinaryReader reader)
        {
            car_effect = reader.ReadSingle();
            card_bonus = reader.ReadInt32();
            card_consume = reader.ReadInt32();
            id = reader.ReadInt32();
            isopen = reader.ReadBoolean();
            if (reader.ReadBoolean() == true) {
                name = reader.ReadString();
            }
            if (reader.ReadBoolean() == true) {
                parent = (BuffSetTemplate)SerializeObjectFactory.Create(reader.ReadString());
                parent.Load(reader);
            }
        }
    }
}
