/*
 * Reads four optional text strings, each preceded by a presence flag, in the alphabetical order
 * awardItemMsg, inputNumWrong, name, starLockHint. Strings that are absent stay null.
 */
using System;
using System.IO;
using System.Runtime;

namespace Metadata
{
    [Serializable]
    internal class HoroscopeString : Config
    {
        public HoroscopeString()
        {
        }

        /// <summary>
        /// A false flag skips only that string's read, so the strings after it still line up.
        /// </summary>
        protected override void _Load(BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                this.awardItemMsg = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.inputNumWrong = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.starLockHint = reader.ReadString();
            }
        }

        public string starLockHint;

        public string inputNumWrong;

        public string awardItemMsg;
    }
}
