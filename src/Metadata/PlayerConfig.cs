/*
 * Loads a float cashFactor, the inherited name and an optional array of Int32 upgrade experience
 * values from a binary stream, in alphabetical field order.
 */
using System;
using System.IO;
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;

namespace Metadata
{
    [Serializable]
    class PlayerConfig : Config
    {
        public int[] UpgradeExperiences;
        public float cashFactor;
        protected override void _Load(BinaryReader reader)
        {
            // write cashFactor
            cashFactor = reader.ReadSingle();
            // write name
            if(reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }
            // write UpgradeExperiences
            if(reader.ReadBoolean())
            {
                // Each element is a bare Int32, so a count of 5 consumes twenty bytes. No ordering
                // between the values is checked.
                int UpgradeExperiencescount = reader.ReadInt32();
                this.UpgradeExperiences = new int[UpgradeExperiencescount];
                for(int UpgradeExperiences_i = 0; UpgradeExperiences_i < UpgradeExperiencescount; UpgradeExperiences_i++)
                    this.UpgradeExperiences[UpgradeExperiences_i] = reader.ReadInt32();
            }
        }
    }
}
