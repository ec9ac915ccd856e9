/*
 * Reads three optional strings, boy_anim, girl_anim and the inherited name, each preceded by a
 * boolean flag that decides whether the string follows.
 */
using System;

namespace Metadata
{
    [Serializable]
    internal class ShopAnimation : Config
    {
        public string boy_anim;

        public string girl_anim;

        public ShopAnimation()
        {
        }

        protected override void _Load(System.IO.BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                this.boy_anim = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.girl_anim = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }
        }
    }
}
