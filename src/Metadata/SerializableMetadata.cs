using System;
using System.Collections;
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
        /// body, until the stream ends, handing each record to add. An unknown name, or a record
        /// that is no T, stops the read with InvalidDataException. Returns the error that stopped
        /// the read, or null; the records handed on before it stay.
        /// </summary>
        protected static Exception ReadRecords<T>(Stream stream, Action<T> add) where T : SerializableMetadata
        {
            try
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
                    add(record);
                }
            }
            catch (Exception ex)
            {
                return ex;
            }
            return null;
        }

        /// <summary>
        /// Coroutine that downloads fileName and hands its bytes to load; the download queue calls
        /// the handler only for a download without error.
        /// </summary>
        protected static IEnumerator Download(string fileName, Action<Stream> load)
        {
            yield return Game.TryDownload(fileName, delegate(WebItem web)
            {
                load(new MemoryStream(web.bytes));
            }).WaitForDownload();
        }

    }
}
