/*
 * Reads a config holding one message string plus the inherited name, each present only when its
 * preceding boolean flag is true.
 */
namespace Metadata
{
    using System;
    using System.IO;

    [Serializable]
    internal class GiftCardString : Config
    {
        public string obtainGiftsMsg;

        protected override void _Load(BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.obtainGiftsMsg = reader.ReadString();
            }
        }
    }
}
