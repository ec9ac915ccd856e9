/*
 * Reads three optional team label strings plus the inherited name, in the stream order blue,
 * green, name, red; a false flag before any of them leaves that field null.
 */
namespace Metadata
{
    using System;
    using System.IO;

    [Serializable]
    internal class TeamName : Config
    {
        public string red;
        public string green;
        public string blue;

        protected override void _Load(BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                this.blue = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.green = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.red = reader.ReadString();
            }
        }
    }
}
