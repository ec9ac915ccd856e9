/*
 * Reads two flagged string arrays and the inherited name, in the order colorNames, name,
 * textureNames. Each array entry has its own presence flag, so an array can hold null entries
 * between real names.
 */
using System;
using System.IO;
using System.Runtime;

namespace Metadata
{
    [Serializable]
    public class FaceParamNames : Config
    {
        public FaceParamNames()
        {
        }

        protected override void _Load(BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                this.colorNames = new string[reader.ReadInt32()];
                for (int i = 0; i < this.colorNames.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.colorNames[i] = reader.ReadString();
                    }
                }
            }
            // name sits between the two arrays in the stream. Moving this read would shift where
            // textureNames is read from.
            if (reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.textureNames = new string[reader.ReadInt32()];
                for (int j = 0; j < this.textureNames.Length; j++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.textureNames[j] = reader.ReadString();
                    }
                }
            }
        }

        public string[] colorNames;

        public string[] textureNames;
    }
}
