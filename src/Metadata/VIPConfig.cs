/*
 * Loads the VIP system configuration: floats for an activity factor and icon layout, integer
 * switches and ids, lists of strings, and three nested record arrays (LeisureAction, VIPPrivilege,
 * VIPProp), each created by type name and loaded recursively. Fields come from the stream in name
 * order, so numeric fields are interleaved with the lists instead of grouped. Every nested element
 * consumes all of its own bytes before the next flag is read, so a misread anywhere shifts every
 * later field.
 */
namespace Metadata
{
    using System;
    using System.IO;

    [Serializable]
    internal class VIPConfig : Config
    {
        public float activity_factor;
        public int open_cash;
        public int open_gift_bag;
        public int debut_action;
        public LeisureAction[] leisure_actions;
        public string[] chat_bubbles;
        public VIPPrivilege[] privileges;
        public VIPProp[] vips;
        public string[] vipIcons;
        public float iconWidth;
        public float iconHeight;
        public float iconYOffset;
        public string[] vipHornBackgrounds;
        public bool open_vip_system;

        protected override void _Load(BinaryReader reader)
        {
            // Floats are 4-byte IEEE values with no presence flag; activity_factor is the first
            // value in the record.
            this.activity_factor = reader.ReadSingle();
            if (reader.ReadBoolean())
            {
                this.chat_bubbles = new string[reader.ReadInt32()];
                for (int i = 0; i < this.chat_bubbles.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.chat_bubbles[i] = reader.ReadString();
                    }
                }
            }
            this.debut_action = reader.ReadInt32();
            // Icon height is read before width and offset; reordering these reads would swap the
            // stored sizes without raising an error, since all three are plain floats.
            this.iconHeight = reader.ReadSingle();
            this.iconWidth = reader.ReadSingle();
            this.iconYOffset = reader.ReadSingle();
            if (reader.ReadBoolean())
            {
                this.leisure_actions = new LeisureAction[reader.ReadInt32()];
                for (int i = 0; i < this.leisure_actions.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        // The created object must be a LeisureAction or the cast throws
                        // InvalidCastException.
                        this.leisure_actions[i] = (LeisureAction) SerializeObjectFactory.Create(reader.ReadString());
                        this.leisure_actions[i].Load(reader);
                    }
                }
            }
            if (reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }
            this.open_cash = reader.ReadInt32();
            this.open_gift_bag = reader.ReadInt32();
            // open_vip_system is a single boolean byte read unconditionally, unlike the presence
            // flags that precede optional fields.
            this.open_vip_system = reader.ReadBoolean();
            if (reader.ReadBoolean())
            {
                this.privileges = new VIPPrivilege[reader.ReadInt32()];
                for (int i = 0; i < this.privileges.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.privileges[i] = (VIPPrivilege) SerializeObjectFactory.Create(reader.ReadString());
                        this.privileges[i].Load(reader);
                    }
                }
            }
            if (reader.ReadBoolean())
            {
                this.vipHornBackgrounds = new string[reader.ReadInt32()];
                for (int i = 0; i < this.vipHornBackgrounds.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.vipHornBackgrounds[i] = reader.ReadString();
                    }
                }
            }
            if (reader.ReadBoolean())
            {
                this.vipIcons = new string[reader.ReadInt32()];
                for (int i = 0; i < this.vipIcons.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.vipIcons[i] = reader.ReadString();
                    }
                }
            }
            // vips comes last; for example, flag true and count 2 with element flags true,false
            // creates one VIPProp in slot 0 and leaves slot 1 null.
            if (reader.ReadBoolean())
            {
                this.vips = new VIPProp[reader.ReadInt32()];
                for (int i = 0; i < this.vips.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.vips[i] = (VIPProp) SerializeObjectFactory.Create(reader.ReadString());
                        this.vips[i].Load(reader);
                    }
                }
            }
        }
    }
}
