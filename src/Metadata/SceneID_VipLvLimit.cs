/*
 * Reads a fixed 8-byte record of two integers, sceneid then viplv, with no presence flags.
 */
namespace Metadata
{
    using System;
    using System.IO;

    [Serializable]
    public class SceneID_VipLvLimit : SerializableMetadata
    {
        public int sceneid;
        public int viplv;

        protected override void _Load(BinaryReader reader)
        {
            this.sceneid = reader.ReadInt32();
            this.viplv = reader.ReadInt32();
        }
    }
}
