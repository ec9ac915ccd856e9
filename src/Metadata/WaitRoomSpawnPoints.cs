/*
 * Reads the inherited name and a jagged array of points, where each row has its own presence flag
 * and count and each point is three floats.
 */
namespace Metadata
{
    using System;
    using System.IO;

    [Serializable]
    internal class WaitRoomSpawnPoints : Config
    {
        public VECTOR3[][] spawn_points;

        protected override void _Load(BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.spawn_points = new VECTOR3[reader.ReadInt32()][];
                for (int i = 0; i < this.spawn_points.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.spawn_points[i] = new VECTOR3[reader.ReadInt32()];
                        for (int index = 0; index < this.spawn_points[i].Length; index++)
                        {
                            // C# evaluates arguments left to right, so the first float read
                            // becomes the first constructor argument; each point takes 12 bytes.
                            this.spawn_points[i][index] = new VECTOR3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
                        }
                    }
                }
            }
        }
    }
}
