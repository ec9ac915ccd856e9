/*
 * Reads three optional strings, looker, the inherited name, then person, each left null when its
 * leading flag is false.
 */
namespace Metadata
{
    using System;
    using System.IO;

    [Serializable]
    internal class WaitRoomConfig : Config
    {
        public string looker;
        public string person;

        protected override void _Load(BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                this.looker = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.person = reader.ReadString();
            }
        }
    }
}
