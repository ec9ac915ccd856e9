/*
 * Describes an arena with its star sets, description, minimum opening level and unlock condition,
 * filled from a binary stream in alphabetical field order. Star sets are built from type names and
 * load their own stars, which in turn load grades and conditions, so this one read walks the whole
 * tree.
 */
using System.IO;

namespace Metadata
{
    /// <summary>
    /// 星月 场 模板
    /// </summary>
    [System.Serializable]
    public class StarArenaTemplate : Template
    {
        public string desc;
        public int open_lowest_level;

        /// <summary>
        /// 内部二级列表
        /// </summary>
        public StarSetTemplate[] starSets;

        /// <summary>
        /// 判断是否为固有的 ，一旦主要成功也可以玩，玩完就减少体力，就可以播放下一首
        /// </summary>
        public bool is_main_stage = true;
        
        /// <summary>
        /// 解锁条件       
        /// </summary>
        public string unlock_condition = "no";

        protected override void _Load(BinaryReader reader)
        {
            if (reader.ReadBoolean() == true) {
                desc = reader.ReadString();
            }
            id = reader.ReadInt32();
            // The true initializer is always overwritten here, so loaded objects never rely on it.
            is_main_stage = reader.ReadBoolean();
            if (reader.ReadBoolean() == true) {
                name = reader.ReadString();
            }
            open_lowest_level = reader.ReadInt32();
            if (reader.ReadBoolean() == true) {
                var __array_4 = new StarSetTemplate[reader.ReadInt32()];
                for (int __idx_4 = 0; __idx_4 < __array_4.Length; ++__idx_4) {
                    if (reader.ReadBoolean() == true) {
                        __array_4[__idx_4] = (StarSetTemplate)SerializeObjectFactory.Create(reader.ReadString());
                        __array_4[__idx_4].Load(reader);
                    }
                }
                starSets = __array_4;
            }
            // When the flag is false, unlock_condition keeps its initializer "no" instead of
            // becoming null.
            if (reader.ReadBoolean() == true) {
                unlock_condition = reader.ReadString();
            }
        }
    }
}
