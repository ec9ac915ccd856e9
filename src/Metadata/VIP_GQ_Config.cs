/*
 * Reads the inherited name and an optional list of strings named vip_gq, where each element has
 * its own presence flag and may be left null.
 */
namespace Metadata
{
    using System;
    using System.IO;

    [Serializable]
    internal class VIP_GQ_Config : Config
    {
        public string[] vip_gq;

        protected override void _Load(BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                // Count 0 gives an empty array, not null.
                this.vip_gq = new string[reader.ReadInt32()];
                for (int i = 0; i < this.vip_gq.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.vip_gq[i] = reader.ReadString();
                    }
                }
            }
        }
    }
}
