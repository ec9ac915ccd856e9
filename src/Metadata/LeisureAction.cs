/*
 * Reads an optional list of integers; with the flag false the array stays null, and with a count
 * of 3 the list consumes 12 more bytes after the count.
 */
namespace Metadata
{
    using System;
    using System.IO;

    [Serializable]
    internal class LeisureAction : SerializableMetadata
    {
        public int[] actions;

        protected override void _Load(BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                this.actions = new int[reader.ReadInt32()];
                for (int i = 0; i < this.actions.Length; i++)
                {
                    this.actions[i] = reader.ReadInt32();
                }
            }
        }
    }
}
