/*
 * Loads a craftable item's id and optional effect path from a binary stream, reading the flagged
 * path before the id.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib;

namespace Metadata
{
    /// <summary>
    /// 制作物品的部分信息
    /// </summary>
    [Serializable]
    public class MakeItemInfo : SerializableMetadata
    {
        public int itemID;	//物品编号
        public string effect_path; //制作时播放的模型路径
        protected override void _Load(BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                effect_path = reader.ReadString();
            }
            itemID = reader.ReadInt32();
        }
    }
}
