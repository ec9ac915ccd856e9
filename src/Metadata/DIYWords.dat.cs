/*
 * Reads four optional strings from a binary stream, each behind a boolean presence flag, in
 * alphabetical order: color, name, price, texture; name is the field inherited from Config.
 */
using System;

namespace Metadata
{
    [Serializable]
    internal class DIYWords : Config
    {
        public string texture;

        public string color;

        public string price;

        public DIYWords()
        {
        }

        /// <summary>
        /// A false flag leaves its field unassigned, so price stays a raw string or null and is
        /// never parsed here.
        /// </summary>
        protected override void _Load(System.IO.BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                this.color = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.price = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.texture = reader.ReadString();
            }
        }
    }
}
