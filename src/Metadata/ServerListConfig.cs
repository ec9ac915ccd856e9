/*
 * Server selection config: zones with an address, a port and sub-server entries, plus named lists
 * of server ids. Every nested record is a presence flag, a factory type name and its own fields,
 * and every array is a flag followed by an Int32 count. Each nested class reads its fields in
 * alphabetical name order.
 */
using System;

namespace Metadata
{
    [Serializable]
    public class ServerListConfig : Config
    {
        [Serializable]
        public class SubServerConfig : SerializableMetadata
        {
            public string name;
            public int serverid;
            public string desc;
            public int color_desc;
            public float scale;
            public int fontSize;
            public int[] ports;
            protected override void _Load(System.IO.BinaryReader reader)
            {
                color_desc = reader.ReadInt32();
                if (reader.ReadBoolean())
                    desc = reader.ReadString();
                fontSize = reader.ReadInt32();
                if (reader.ReadBoolean())
                    name = reader.ReadString();
                // A false flag leaves ports null, while a true flag with count zero gives an empty
                // array.
                if (reader.ReadBoolean()) 
                {
                    ports = new int[reader.ReadInt32()];
                    for (int i = 0; i < ports.Length; ++i)
                        ports[i] = reader.ReadInt32();
                }
                // scale is a 4-byte float and serverid an Int32; swapping them would misread both.
                scale = reader.ReadSingle();
                serverid = reader.ReadInt32();
            }
        }

        [Serializable]
        public class ZoneConfig : SerializableMetadata
        {
            public string name;
            public string ip;
            public int port;
            public SubServerConfig[] subServers;

            protected override void _Load(System.IO.BinaryReader reader)
            {
                if (reader.ReadBoolean())
                    ip = reader.ReadString();
                if (reader.ReadBoolean())
                    name = reader.ReadString();
                port = reader.ReadInt32();
                if (reader.ReadBoolean()) 
                {
                    subServers = new SubServerConfig[reader.ReadInt32()];
                    for (int i = 0; i < subServers.Length; ++i)
                    {
                        // A false slot flag leaves that sub-server null.
                        if (reader.ReadBoolean()) 
                        {
                            // The cast throws InvalidCastException if the factory makes a type
                            // other than SubServerConfig.
                            subServers[i] = (SubServerConfig)Metadata.SerializeObjectFactory.Create(reader.ReadString());
                            subServers[i].Load(reader);
                        }
                    }
                }
            }
        }

        [Serializable]
        public class ServerList : SerializableMetadata
        {
            public string name;
            public int[] serverids;
            protected override void _Load(System.IO.BinaryReader reader)
            {
                if (reader.ReadBoolean())
                    name = reader.ReadString();
                if (reader.ReadBoolean()) 
                {
                    serverids = new int[reader.ReadInt32()];
                    for (int i = 0; i < serverids.Length; ++i)
                        serverids[i] = reader.ReadInt32();
                }
            }
        }

        public ZoneConfig[] zones;

        public ServerList[] server_list_config;

        protected override void _Load(System.IO.BinaryReader reader)
        {
            if (reader.ReadBoolean())
                name = reader.ReadString();
            // server_list_config is read before zones, matching alphabetical order; each array
            // stays null when its flag is false.
            if (reader.ReadBoolean()) 
            {
                server_list_config = new ServerList[reader.ReadInt32()];
                for (int i = 0; i < server_list_config.Length; ++i) 
                {
                    if (reader.ReadBoolean()) 
                    {
                        // The entry's type name goes through the factory, and a name for any other
                        // type fails at this cast.
                        server_list_config[i] = (ServerList)Metadata.SerializeObjectFactory.Create(reader.ReadString());
                        server_list_config[i].Load(reader);
                    }
                }
            }
            if (reader.ReadBoolean()) 
            {
                zones = new ZoneConfig[reader.ReadInt32()];
                for (int i = 0; i < zones.Length; ++i) 
                {
                    if (reader.ReadBoolean()) 
                    {
                        // Same nested-record pattern as above: flag, type name, cast to
                        // ZoneConfig, then the zone's own load.
                        zones[i] = (ZoneConfig)Metadata.SerializeObjectFactory.Create(reader.ReadString());
                        zones[i].Load(reader);
                    }
                }
            }
        }
    }
}
