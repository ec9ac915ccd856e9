/*
 * Reads an optional name, then a flagged array of MaterialScale entries. Each entry is created
 * from its type name and loaded from the same reader.
 */
using System;
using System.IO;
using System.Runtime;

namespace Metadata
{
    [Serializable]
    public class MaterialScales : Config
    {
        public MaterialScales()
        {
        }

        protected override void _Load(BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.scales = new MaterialScale[reader.ReadInt32()];
                for (int i = 0; i < this.scales.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        // The cast throws InvalidCastException if the named type is not a
                        // MaterialScale. A false slot flag leaves that entry null.
                        this.scales[i] = (MaterialScale)SerializeObjectFactory.Create(reader.ReadString());
                        this.scales[i].Load(reader);
                    }
                }
            }
        }

        public MaterialScale[] scales;
    }
}
