/*
 * Rebuilds a list of authorization entries, each with a domain, expiration, name, signature and
 * size, from a binary stream. The outer _Load reads an optional array; each element is created by
 * type name through SerializeObjectFactory and then fills itself through Load, after which the
 * inherited name is read. Fields come off the stream in alphabetical order of their names rather
 * than in declaration order, so the writer must use the same order or every later read is
 * misaligned.
 */
using System;
using System.IO;
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;

namespace Metadata
{
    [Serializable]
    class CacheAuthorizeConfig: Config
    {
        public CacheAuthorizeConfig.AuthorizeItem[] items = null;

        [Serializable]
        public class AuthorizeItem: SerializableMetadata
        {
            public string name;
            public string domain;
            public long size;
            public int expiration;
            public string signature;

            /// <summary>
            /// Each string is preceded by a presence flag, and a false flag leaves that field at
            /// its previous value. expiration (four bytes) and size (eight bytes) are read with no
            /// flag.
            /// </summary>
            protected override void _Load(BinaryReader reader)
            {
                // write domain
                if(reader.ReadBoolean())
                {
                    this.domain = reader.ReadString();
                }
                // write expiration
                this.expiration = reader.ReadInt32();
                // write name
                if(reader.ReadBoolean())
                {
                    this.name = reader.ReadString();
                }
                // write signature
                if(reader.ReadBoolean())
                {
                    this.signature = reader.ReadString();
                }
                // write size
                this.size = reader.ReadInt64();
            }
        }
        protected override void _Load(BinaryReader reader)
        {
            // write items
            if(reader.ReadBoolean())
            {
                // A count of zero gives an empty array, which differs from the null left when the
                // presence flag above is false. A negative count makes the allocation throw.
                int itemscount = reader.ReadInt32();
                this.items = new CacheAuthorizeConfig.AuthorizeItem[itemscount];
                for(int items_i = 0; items_i < itemscount; items_i++)
                {
                    if(reader.ReadBoolean())
                    {
                        // The cast throws if the factory builds something other than an
                        // AuthorizeItem.
                        this.items[items_i] = (CacheAuthorizeConfig.AuthorizeItem)SerializeObjectFactory.Create(reader.ReadString());
                        this.items[items_i].Load(reader);
                    }
                    else
                        this.items[items_i] = null;
                }
            }
            // write name
            if(reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }
        }
    }
}
