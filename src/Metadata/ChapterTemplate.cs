/*
 * Describes a chapter with its visible and hidden sub-chapters, cover, unlock condition and
 * awards, read field by field from a binary stream in alphabetical order. Strings and the two
 * arrays each start with a presence flag; when it is false the field keeps its prior value, which
 * is null on a fresh object. The reads are positional, so any added or reordered field must match
 * the writer exactly, or every later value is misread.
 */
using System.IO;

namespace Metadata
{
    [System.Serializable]
    public class ChapterTemplate : SerializableMetadata
    {
        public int id;
        public string name;

        /// <summary>
        /// 每一个章节下面设置的子章节
        /// </summary>
        public SubChapterTemplate[] sub_chapters;

        /// <summary>
        /// 需要隐藏的子章节
        /// </summary>
        public SubChapterTemplate[] hidden_chapters;

        /// <summary>
        /// 该章节的covepath
        /// </summary>
        public string cover_path;
        /// <summary>
        /// 解锁(折叠展出)该章节的条件
        /// </summary>
        public string unlock_condition;
        /// <summary> 
        /// 通关公共奖励
        /// </summary>
        public int common_award;
        /// <summary>
        /// 零失误奖励
        /// </summary>
        public int perfect_award;

        public int hallType = 1;

        protected override void _Load(BinaryReader reader)
        {
            common_award = reader.ReadInt32();
            if (reader.ReadBoolean() == true) {
                cover_path = reader.ReadString();
            }
            hallType = reader.ReadInt32();
            if (reader.ReadBoolean() == true) {
                // Layout example: true, count 3, then for each slot either false (the slot stays
                // null) or true followed by a type name and that sub-chapter's own bytes. So a
                // missing second entry gives an array of length 3 with index 1 null.
                var __array_3 = new SubChapterTemplate[reader.ReadInt32()];
                for (int __idx_3 = 0; __idx_3 < __array_3.Length; ++__idx_3) {
                    if (reader.ReadBoolean() == true) {
                        __array_3[__idx_3] = (SubChapterTemplate)SerializeObjectFactory.Create(reader.ReadString());
                        __array_3[__idx_3].Load(reader);
                    }
                }
                hidden_chapters = __array_3;
            }
            id = reader.ReadInt32();
            if (reader.ReadBoolean() == true) {
                name = reader.ReadString();
            }
            perfect_award = reader.ReadInt32();
            if (reader.ReadBoolean() == true) {
                var __array_5 = new SubChapterTemplate[reader.ReadInt32()];
                for (int __idx_5 = 0; __idx_5 < __array_5.Length; ++__idx_5) {
                    if (reader.ReadBoolean() == true) {
                        __array_5[__idx_5] = (SubChapterTemplate)SerializeObjectFactory.Create(reader.ReadString());
                        __array_5[__idx_5].Load(reader);
                    }
                }
                sub_chapters = __array_5;
            }
            if (reader.ReadBoolean() == true) {
                unlock_condition = reader.ReadString();
            }
        }
    }
}
