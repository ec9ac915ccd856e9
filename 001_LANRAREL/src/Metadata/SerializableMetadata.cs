using System.IO;

namespace Metadata
{
    public class SerializableMetadata : ISerializableMetadataSavable, ISerializableMetadataLoadable
    {
        public SerializableMetadata() { }
        /// <summary>
        /// Load and Save delegate to the _Load and _Save overrides; the base versions read and
        /// write nothing.
        /// </summary>
        public void Load(System.IO.BinaryReader reader)
        {
            _Load(reader);
        }
        public void Save(System.IO.BinaryWriter writer)
        {
            _Save(writer);
        }

        protected virtual void _Save(System.IO.BinaryWriter writer) { }
        protected virtual void _Load(System.IO.BinaryReader reader) { }

    }
}
