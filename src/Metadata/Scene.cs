/*
 * Defines a value type that reads an integer id followed by two optional strings, filling itself
 * from the reader through ISerializableMetadataLoadable rather than through a base class.
 */
namespace Metadata
{
    using System;
    using System.IO;

    [Serializable]
    public struct Scene : ISerializableMetadataLoadable
    {
        public string name;
        public string preview;
        public int id;

        public void Load(BinaryReader reader)
        {
            this.id = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.preview = reader.ReadString();
            }
        }
    }
}
