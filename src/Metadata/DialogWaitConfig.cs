/*
 * Config with two integer settings and a 4-byte float factor. It is read in alphabetical field
 * order, with the inherited name placed in its sorted position behind a flag.
 */
using System;

namespace Metadata
{
    [Serializable]
    internal class DialogWaitConfig : Config
    {
        public int ChatOnMessage;
        public int ScoreList;
        public float ScoreWaitFactor;

        protected override void _Load(System.IO.BinaryReader reader)
        {
            ChatOnMessage = reader.ReadInt32();
            if (reader.ReadBoolean())
                name = reader.ReadString();
            ScoreList = reader.ReadInt32();
            ScoreWaitFactor = reader.ReadSingle();
        }
    }
}
