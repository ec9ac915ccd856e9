/*
 * Reads one helper entry: text fields, an integer method code, a target parsed from its enum name,
 * and optional string and integer parameter lists.
 */
namespace Metadata
{
    using System;
    using System.IO;

    [Serializable]
    public class GameHelperElement : SerializableMetadata
    {
        public string name;
        public string desc;
        public GameHelperTarget target;
        public int method;
        public string[] text_param;
        public int[] int_param;
        public bool keep_helper_open;

        protected override void _Load(BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                this.desc = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.int_param = new int[reader.ReadInt32()];
                for (int i = 0; i < this.int_param.Length; i++)
                {
                    this.int_param[i] = reader.ReadInt32();
                }
            }
            // keep_helper_open and method are read unconditionally, with no presence flag before
            // them.
            this.keep_helper_open = reader.ReadBoolean();
            this.method = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }
            // The target has no presence flag, so a name string is always expected; Enum.Parse
            // matches it case-sensitively against GameHelperTarget member names, or a numeric
            // string, and throws ArgumentException on anything else.
            this.target = (GameHelperTarget) Enum.Parse(typeof(GameHelperTarget), reader.ReadString());
            if (reader.ReadBoolean())
            {
                this.text_param = new string[reader.ReadInt32()];
                for (int i = 0; i < this.text_param.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.text_param[i] = reader.ReadString();
                    }
                }
            }
        }
    }
}
