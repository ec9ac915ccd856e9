/*
 * Describes a stage that holds a list of chapters, a description, a main-stage flag and two
 * condition strings. It is read from a binary stream in alphabetical field order, including the
 * inherited id and name. Each chapter is created from its type name through the object factory and
 * then loads its own nested sub-chapters from the same stream, so a stage's bytes contain its
 * whole chapter tree.
 */
using System.IO;

namespace Metadata
{
    /// <summary>
    /// 作为关卡用的主题曲模版，比如闪烁等
    /// </summary>
    [System.Serializable]
    public class StageTemplate : Template
    {
        public ChapterTemplate[] chapters;
        public string desc;
        public string open_contidion;
        public bool is_main_stage;

        /// <summary>
        /// 解锁该关卡的条件
        /// </summary>
        public string unlock_condition;
        

        protected override void _Load(BinaryReader reader)
        {
            if (reader.ReadBoolean() == true) {
                var __array_3 = new ChapterTemplate[reader.ReadInt32()];
                for (int __idx_3 = 0; __idx_3 < __array_3.Length; ++__idx_3) {
                    if (reader.ReadBoolean() == true) {
                        __array_3[__idx_3] = (ChapterTemplate)SerializeObjectFactory.Create(reader.ReadString());
                        __array_3[__idx_3].Load(reader);
                    }
                }
                chapters = __array_3;
            }
            if (reader.ReadBoolean() == true) {
                desc = reader.ReadString();
            }
            id = reader.ReadInt32();
            // is_main_stage is a plain boolean with no presence flag, unlike the strings around
            // it.
            is_main_stage = reader.ReadBoolean();
            if (reader.ReadBoolean() == true) {
                name = reader.ReadString();
            }
            if (reader.ReadBoolean() == true) {
                open_contidion = reader.ReadString();
            }
            if (reader.ReadBoolean() == true) {
                unlock_condition = reader.ReadString();
            }
        }
    }
}
