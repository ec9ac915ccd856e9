/*
 * Config with one switch, read as a bare boolean before the flagged inherited name.
 */
using System;

namespace Metadata
{
    [Serializable]
    internal class NavigationPageConfig : Config
    {
        public bool IsTopButtonOpen;

        protected override void _Load(System.IO.BinaryReader reader)
        {
            IsTopButtonOpen = reader.ReadBoolean();
            if (reader.ReadBoolean())
                name = reader.ReadString();
        }
    }
}
