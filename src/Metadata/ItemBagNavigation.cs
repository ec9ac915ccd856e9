/*
 * Declares two Config readers for menu name lists. ItemBagNavigation1 reads a flat string array
 * and ItemBagNavigation2 reads a jagged one, and each then reads the inherited name. Both guard
 * the array, and each entry with a presence flag, so nulls can appear at any level.
 */
using System;
using System.IO;
using System.Runtime;

namespace Metadata
{
    [Serializable]
    internal class ItemBagNavigation1 : Config
    {
        public ItemBagNavigation1()
        {
        }

        protected override void _Load(BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                // Layout: a flag, a length, then for each entry a flag and, when that flag is
                // true, the string.
                this.menu_names = new string[reader.ReadInt32()];
                for (int i = 0; i < this.menu_names.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.menu_names[i] = reader.ReadString();
                    }
                }
            }
            if (reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }
        }

        public string[] menu_names;
    }

    [Serializable]
    internal class ItemBagNavigation2 : Config
    {
        public ItemBagNavigation2()
        {
        }

        protected override void _Load(BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                // Layout: a flag, the outer length, then for each row a flag and a row length,
                // then for each entry a flag and a string. Example: true, 2, true, 1, true, a
                // string, false gives two rows: the first holds one name and the second is null.
                this.menu_names = new string[reader.ReadInt32()][];
                for (int i = 0; i < this.menu_names.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.menu_names[i] = new string[reader.ReadInt32()];
                        for (int j = 0; j < this.menu_names[i].Length; j++)
                        {
                            if (reader.ReadBoolean())
                            {
                                this.menu_names[i][j] = reader.ReadString();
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

        public string[][] menu_names;
    }
}
