/*
 * Reads one makeup entry as a UInt32 color followed by an Int32 texture id, with no presence flags
 * because neither field can be null.
 */
using System;
using System.IO;
using System.Runtime;

namespace Metadata
{
    [Serializable]
    public class FaceMakeUpConfig : SerializableMetadata
    {
        public FaceMakeUpConfig()
        {
        }

        protected override void _Load(BinaryReader reader)
        {
            this.color = reader.ReadUInt32();
            this.textureID = reader.ReadInt32();
        }

        public int textureID;

        public uint color;
    }
}
