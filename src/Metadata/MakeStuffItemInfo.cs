using System;
using System.IO;
using ICSharpCode.SharpZipLib;
namespace Metadata
{
    /// <summary>
    /// 材料信息
    /// </summary>
    [Serializable]
    public class MakeStuffItemInfo : SerializableMetadata
    {
        public int itemID;	//物品编号
        public int itemNum;	//物品个数
        /// <summary>
        /// 是否会材料消耗 1消耗 0不消耗
        /// </summary>
        public bool is_cost;
        /// <summary>
        /// 是否需要绑定 1需要 0不需要
        /// </summary>
        public bool is_needBinded;

        /// <summary>
        /// The two bools are single bytes with no presence flags; all four fields are always
        /// present.
        /// </summary>
        protected override void _Load(BinaryReader reader)
        {
            is_cost = reader.ReadBoolean();
            is_needBinded = reader.ReadBoolean();
            itemID = reader.ReadInt32();
            itemNum = reader.ReadInt32();
        }
    }
}
