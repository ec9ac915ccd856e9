/*
 * Config with one switch read as a bare boolean, followed by the flagged inherited name.
 */
using System;

namespace Metadata
{
    [Serializable]
    internal class SystemConfig : Config
    {
        public bool IsContactUsOpen;

        protected override void _Load(System.IO.BinaryReader reader)
        {
            IsContactUsOpen = reader.ReadBoolean();
            if (reader.ReadBoolean())
                name = reader.ReadString();
        }
    }
}
