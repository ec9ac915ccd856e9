/*
 * Loads a three-level jagged array of menu name strings, followed by the inherited name.
 */
using System;

namespace Metadata
{
    [Serializable]
    internal class ShopMenuLevel3 : Config
    {
        public string[][][] menu_names;

        public ShopMenuLevel3()
        {
        }

        protected override void _Load(System.IO.BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                // Every level has its own presence flag and Int32 count, so sub-arrays may differ
                // in length or be null. For example, true, 1, true, 2, true, 1, true, s, false
                // gives menu_names[0] two entries: the first holds the one string s and the second
                // is null.
                this.menu_names = new string[reader.ReadInt32()][][];
                for (int i = 0; i < this.menu_names.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.menu_names[i] = new string[reader.ReadInt32()][];
                        for (int j = 0; j < this.menu_names[i].Length; j++)
                        {
                            if (reader.ReadBoolean())
                            {
                                this.menu_names[i][j] = new string[reader.ReadInt32()];
                                for (int k = 0; k < this.menu_names[i][j].Length; k++)
                                {
                                    if (reader.ReadBoolean())
                                    {
                                        this.menu_names[i][j][k] = reader.ReadString();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            if (reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }
        }
    }
}
