/*
 * Reads a named list of EquipScale entries. The name is optional, and the array is flagged. Each
 * non-null slot is created from its type name and then loads its own scale and type from the same
 * reader.
 */
using System;
using System.IO;
using System.Runtime;

namespace Metadata
{
    [Serializable]
    public class EquipScales : Config
    {
        public EquipScales()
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
                this.scales = new EquipScale[reader.ReadInt32()];
                for (int i = 0; i < this.scales.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        // The cast throws InvalidCastException if the named type is not an
                        // EquipScale. A false slot flag leaves that entry null.
                        this.scales[i] = (EquipScale)SerializeObjectFactory.Create(reader.ReadString());
                        this.scales[i].Load(reader);
                    }
                }
            }
        }

        public EquipScale[] scales;
    }
}
