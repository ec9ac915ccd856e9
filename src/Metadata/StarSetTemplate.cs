/*
 * Groups a list of stars with a cover path, sprite name and hall type, read from a binary stream
 * in alphabetical field order. The optional strings and the stars array are each guarded by a
 * presence flag. Each star is created from its stored type name before it reads its own fields.
 */
using System.IO;

namespace Metadata
{
    [System.Serializable]
    public class StarSetTemplate : SerializableMetadata
    {        
        public int id;
        public string name;
        public string spritename;
        /// <summary>
        /// 该主题曲的封面，需要从此替换 /Bundles img.unity3d/chapter_cover_%
        /// </summary>
        public string cover_path;

        /// <summary>
        /// The initial 1 lasts only until _Load, which always reads hallType from the stream.
        /// </summary>
        public int hallType = 1;

        /// <summary>
        /// 一个章节下面拥有的关卡
        /// </summary>
        public StarTemplate[] stars;

        protected override void _Load(BinaryReader reader)
        {
            if (reader.ReadBoolean() == true) {
                cover_path = reader.ReadString();
            }
            hallType = reader.ReadInt32();
            id = reader.ReadInt32();
            if (reader.ReadBoolean() == true) {
                name = reader.ReadString();
            }
            if (reader.ReadBoolean() == true) {
                spritename = reader.ReadString();
            }
            if (reader.ReadBoolean() == true) {
                var __array_5 = new StarTemplate[reader.ReadInt32()];
                for (int __idx_5 = 0; __idx_5 < __array_5.Length; ++__idx_5) {
                    if (reader.ReadBoolean() == true) {
                        __array_5[__idx_5] = (StarTemplate)SerializeObjectFactory.Create(reader.ReadString());
                        __array_5[__idx_5].Load(reader);
                    }
                }
                stars = __array_5;
            }
        }
    }
}
