/*
 * Defines a three-float vector struct, a morpher entry that pairs an index with such a vector, and
 * a config of five per-difficulty integer counts, all read from a binary stream.
 */
using System;
using System.IO;
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;

namespace Metadata {
  [System.Serializable]
  public struct VECTOR3 {
    public float x;
    public float y;
    public float z;

    public VECTOR3(float x, float y, float z)
    {
      this.x = x;
      this.y = y;
      this.z = z;
    }
  }

  [System.Serializable]
  public struct MorpherData : ISerializableMetadataLoadable
  {
    public int index;
    public VECTOR3 dif;

    public void Load(BinaryReader reader)
    {
      // C# evaluates constructor arguments left to right, so the first three floats become x, y
      // and z in that order. index follows, and no presence flag or type name is read.
      dif = new VECTOR3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
      index = reader.ReadInt32();
    }
  }

  [System.Serializable]
  class NormalDanceActLoopNumConfig : Config {
    public int newHandNum;
    public int easyNum;
    public int normalNum;
    public int hardNum;
    public int crazyNum;
    /// <summary>
    /// The five counts are bare Int32s read in alphabetical order, with the flagged name between
    /// hardNum and newHandNum.
    /// </summary>
    protected override void _Load(BinaryReader reader) {
      // write crazyNum
      this.crazyNum = reader.ReadInt32();
      // write easyNum
      this.easyNum = reader.ReadInt32();
      // write hardNum
      this.hardNum = reader.ReadInt32();
      // write name
      if (reader.ReadBoolean()) {
        this.name = reader.ReadString();
      }
      // write newHandNum
      this.newHandNum = reader.ReadInt32();
      // write normalNum
      this.normalNum = reader.ReadInt32();
    }
  }
}
