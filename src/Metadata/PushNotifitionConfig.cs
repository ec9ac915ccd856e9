/*
 * Push notification settings: a config holding an array of Notification records, each with a
 * title, summary, message text and two integers. Each array slot is a flag, a factory type name
 * and the record body. Notification reads its own fields alphabetically, with strings behind
 * flags.
 */
using System;

namespace Metadata
{
    [Serializable]
    internal class Notification : SerializableMetadata
    {
        public string title;
        public string summary;
        public string msg;
        public int number;
        public int time;
        
        protected override void _Load(System.IO.BinaryReader reader)
        {
            // Strings use a presence flag, while number and time are always present as 32-bit
            // ints.
            if (reader.ReadBoolean()) msg = reader.ReadString();
            number = reader.ReadInt32();
            if (reader.ReadBoolean()) summary = reader.ReadString();
            time = reader.ReadInt32();
            if (reader.ReadBoolean()) title = reader.ReadString();
        }
    }

    [Serializable]
    internal class PushNotifitionConfig : Config
    {
        public Notification []notifitions;

        protected override void _Load(System.IO.BinaryReader reader)
        {
            if (reader.ReadBoolean()) 
            {
                name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                notifitions = new Notification[reader.ReadInt32()];
                for(int i = 0; i < notifitions.Length; ++i)
                {
                    // A false flag leaves this slot null.
                    if (reader.ReadBoolean())
                    {
                        // The cast throws if the factory builds a type other than Notification.
                        notifitions[i] = (Notification)Metadata.SerializeObjectFactory.Create(reader.ReadString());
                        notifitions[i].Load(reader);
                    }
                }
            }
        }
    }
}
