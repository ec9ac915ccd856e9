/*
 * Reads one face preset: optional makeup color, makeup texture and mesh parameter arrays, an
 * optional name, and a skin color index. Each array is a flag, an Int32 length and that many
 * values, with no per-element flags. Fields are read in alphabetical order, so skinColorIndex
 * comes last.
 */
using System;
using System.IO;
using System.Runtime;

namespace Metadata
{
    [Serializable]
    public class FaceParamConfig : SerializableMetadata
    {
        public FaceParamConfig()
        {
        }

        protected override void _Load(BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                this.makeUpColor = new uint[reader.ReadInt32()];
                for (int i = 0; i < this.makeUpColor.Length; i++)
                {
                    this.makeUpColor[i] = reader.ReadUInt32();
                }
            }
            if (reader.ReadBoolean())
            {
                this.makeUpTexture = new int[reader.ReadInt32()];
                for (int j = 0; j < this.makeUpTexture.Length; j++)
                {
                    this.makeUpTexture[j] = reader.ReadInt32();
                }
            }
            if (reader.ReadBoolean())
            {
                this.meshParam = new float[reader.ReadInt32()];
                for (int k = 0; k < this.meshParam.Length; k++)
                {
                    this.meshParam[k] = reader.ReadSingle();
                }
            }
            if (reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }
            // Read without a flag, so four bytes for it always end this object in the stream, even
            // when every array and the name are absent.
            this.skinColorIndex = reader.ReadInt32();
        }

        public string name;

        public float[] meshParam;

        public uint[] makeUpColor;

        public int[] makeUpTexture;

        public int skinColorIndex;
    }
}
