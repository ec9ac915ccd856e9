/*
 * Fills a configuration record from a binary stream: an optional name, then an optional list of
 * integers, each guarded by a leading boolean presence flag.
 */
namespace Metadata
{
    using System;
    using System.IO;

    [Serializable]
    public class AutoPasswordRoomCondition : Config
    {
        public int[] tasks_accepted;

        protected override void _Load(BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                // A false flag leaves the array null, while a true flag with count 0 yields an
                // empty array, so callers can tell the two cases apart.
                this.tasks_accepted = new int[reader.ReadInt32()];
                for (int i = 0; i < this.tasks_accepted.Length; i++)
                {
                    this.tasks_accepted[i] = reader.ReadInt32();
                }
            }
        }
    }
}
