/*
 * Reads one material scale entry as a single float scale followed by an Int32 type, with no
 * presence flags.
 */
using System;
using System.IO;
using System.Runtime;

namespace Metadata
{
    [Serializable]
    public class MaterialScale : SerializableMetadata
    {
        public MaterialScale()
        {
        }

        protected override void _Load(BinaryReader reader)
        {
            this.scale = reader.ReadSingle();
            this.type = reader.ReadInt32();
        }

        public int type;
        public float scale;
    }
}
