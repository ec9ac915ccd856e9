using System.Collections.Generic;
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

        /// <summary>
        /// Reads a metadata file: records back to back, each the factory's type name and then its
        /// body, until the stream ends. An unknown name, or a record that is no T, stops the read
        /// with InvalidDataException; the records yielded before it stay with the caller.
        /// </summary>
        protected static IEnumerable<T> ReadRecords<T>(Stream stream) where T : SerializableMetadata
        {
            BinaryReader reader = new BinaryReader(stream);
            while (stream.Position < stream.Length)
            {
                string typestr = reader.ReadString();
                T record = SerializeObjectFactory.Create(typestr) as T;
                if (record == null)
                {
                    throw new InvalidDataException("Unknown " + typeof(T).Name + " record: " + typestr);
                }
                record.Load(reader);
                yield return record;
            }
        }

    }
}
