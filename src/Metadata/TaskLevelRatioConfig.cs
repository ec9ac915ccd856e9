/*
 * Loads the inherited name and then an optional array of float ratios from a binary stream. A
 * false flag leaves ratios unchanged, and a count of 0 gives an empty array.
 */
using System;
using System.IO;
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;

namespace Metadata {
  [Serializable]
  class TaskLevelRatioConfig : Config {
    public float[] ratios = null;
    protected override void _Load(BinaryReader reader) {
      // write name
      if (reader.ReadBoolean()) {
        this.name = reader.ReadString();
      }
      // write ratios
      if (reader.ReadBoolean()) {
        int ratioscount = reader.ReadInt32();
        this.ratios = new float[ratioscount];
        for (int ratios_i = 0; ratios_i < ratioscount; ratios_i++) this.ratios[ratios_i] = reader.ReadSingle();
      }
    }
  }
}
