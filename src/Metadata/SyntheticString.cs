/*
 * Config with two error message strings and the inherited name, each read as a presence flag and
 * then the string, in alphabetical field order.
 */
using System;

namespace Metadata
{
    [Serializable]
    public class SyntheticString : Config
    {
        public string condition_error_string;
        public string stuff_error_string;

        protected override void _Load(System.IO.BinaryReader reader)
        {
            if (reader.ReadBoolean())
                condition_error_string = reader.ReadString();
            if (reader.ReadBoolean())
                name = reader.ReadString();
            if (reader.ReadBoolean())
                stuff_error_string = reader.ReadString();
        }
    }
}
