/*
 * Deserializes one camera setting entry: an equip_pos integer, a fov float, and optional position
 * and rotation float arrays.
 */
using System;

namespace Metadata
{
    [Serializable]
    internal class EquipmentCameraParam : SerializableMetadata
    {
        public int equip_pos;

        public float[] position;

        public float[] rotation;

        public float fov;

        public EquipmentCameraParam()
        {
        }

        protected override void _Load(System.IO.BinaryReader reader)
        {
            // equip_pos and fov are read first and without flags because their names sort before
            // position and rotation, not because of declaration order.
            this.equip_pos = reader.ReadInt32();
            this.fov = reader.ReadSingle();
            if (reader.ReadBoolean())
            {
                // Each float array is a flag, an Int32 count, then that many Singles with no
                // per-element flags; the length comes from the stream and is not checked.
                this.position = new float[reader.ReadInt32()];
                for (int i = 0; i < this.position.Length; i++)
                {
                    this.position[i] = reader.ReadSingle();
                }
            }
            if (reader.ReadBoolean())
            {
                this.rotation = new float[reader.ReadInt32()];
                for (int j = 0; j < this.rotation.Length; j++)
                {
                    this.rotation[j] = reader.ReadSingle();
                }
            }
        }
    }
}
