/*
 * Reads an optional name and a flagged array of RGBName entries. Each entry is built from its type
 * name by SerializeObjectFactory and then loaded from the same reader; slots with a false flag
 * stay null.
 */
using System;
using System.IO;
using System.Runtime;

namespace Metadata
{
    [Serializable]
    public class RGBNames : Config
    {
        public RGBNames()
        {
        }

        protected override void _Load(BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.rgbnames = new RGBName[reader.ReadInt32()];
                for (int i = 0; i < this.rgbnames.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.rgbnames[i] = (RGBName)SerializeObjectFactory.Create(reader.ReadString());
                        this.rgbnames[i].Load(reader);
                    }
                }
            }
        }

        public RGBName[] rgbnames;
    }
}
