/*
 * Reads one equipment scale entry: three floats for the scale vector, followed by an Int32 type.
 */
using System;
using System.IO;
using System.Runtime;
using UnityEngine;

namespace Metadata
{
    [Serializable]
    public class EquipScale : SerializableMetadata
    {
        public EquipScale()
        {
        }

        protected override void _Load(BinaryReader reader)
        {
            // C# evaluates arguments left to right, so the three singles fill the first, second
            // and third constructor arguments in stream order.
            this.scale = new VECTOR3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
            this.type = reader.ReadInt32();
        }

        public int type;
        public VECTOR3 scale;
    }
}
