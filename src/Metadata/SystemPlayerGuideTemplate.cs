/*
 * Extends the player guide template with a system guide type, start and end values and an optional
 * game status gate. It loads both its own fields and the inherited id, name, open, steps and type
 * from a binary stream in alphabetical order. The status and each step are built from a stored
 * type name, so any subclass of GameStatusBase or PlayerGuideStep can appear in the data.
 */
using System.IO;


namespace Metadata
{
    /// <summary>
    /// 通用引导序列模板
    /// </summary>
    [System.Serializable]
    public class SystemPlayerGuideTemplate : PlayerGuideTemplate
    {
        /// <summary>
        /// 当前引导模板系统类型
        /// </summary>
        public SystemPlayerGuideType system_guide_type;

        /// <summary>
        /// 引导状态触发条件,null为无条件
        /// </summary>
        public GameStatusBase statusNeeded;

        /// <summary>
        /// 新手引导的条件
        /// </summary>
        public uint start_type;

        /// <summary>
        /// 新手引导的结束条件
        /// </summary>
        public uint end_type;

        protected override void _Load(BinaryReader reader)
        {
            // start_type and end_type are read as unsigned 32-bit values, four bytes each, with no
            // presence flag.
            end_type = reader.ReadUInt32();
            id = reader.ReadInt32();
            if (reader.ReadBoolean() == true) {
                name = reader.ReadString();
            }
            open = reader.ReadBoolean();
            start_type = reader.ReadUInt32();
            if (reader.ReadBoolean() == true) {
                statusNeeded = (GameStatusBase)SerializeObjectFactory.Create(reader.ReadString());
                statusNeeded.Load(reader);
            }
            if (reader.ReadBoolean() == true) {
                var __array_4 = new PlayerGuideStep[reader.ReadInt32()];
                for (int __idx_4 = 0; __idx_4 < __array_4.Length; ++__idx_4) {
                    if (reader.ReadBoolean() == true) {
                        __array_4[__idx_4] = (PlayerGuideStep)SerializeObjectFactory.Create(reader.ReadString());
                        __array_4[__idx_4].Load(reader);
                    }
                }
                steps = __array_4;
            }
            // Both guide types are stored as member names; an unknown name makes Enum.Parse throw.
            system_guide_type = (SystemPlayerGuideType)System.Enum.Parse(typeof (SystemPlayerGuideType), reader.ReadString());
            type = (PlayerGuideType)System.Enum.Parse(typeof (PlayerGuideType), reader.ReadString());
        }
    }
}
