/*
 * Reads per-gender icon and value lists as four optional arrays; the string arrays carry a flag
 * per element and the integer arrays do not. Stream order is female icons, female values, male
 * icons, male values, the opposite of the genders' declaration order.
 */
namespace Metadata
{
    using System;
    using System.IO;

    [Serializable]
    internal class VIPPrivilege : SerializableMetadata
    {
        public int[] male_values;
        public string[] male_icons;
        public int[] female_values;
        public string[] female_icons;

        protected override void _Load(BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                // Each list's count is read on its own, and nothing ties an icon list's length to
                // its value list, so 3 icons with 2 values is accepted as is.
                this.female_icons = new string[reader.ReadInt32()];
                for (int i = 0; i < this.female_icons.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.female_icons[i] = reader.ReadString();
                    }
                }
            }
            if (reader.ReadBoolean())
            {
                this.female_values = new int[reader.ReadInt32()];
                for (int i = 0; i < this.female_values.Length; i++)
                {
                    this.female_values[i] = reader.ReadInt32();
                }
            }
            if (reader.ReadBoolean())
            {
                this.male_icons = new string[reader.ReadInt32()];
                for (int i = 0; i < this.male_icons.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.male_icons[i] = reader.ReadString();
                    }
                }
            }
            if (reader.ReadBoolean())
            {
                // If the outer flag is false the array stays null, which differs from an empty
                // array with count 0.
                this.male_values = new int[reader.ReadInt32()];
                for (int i = 0; i < this.male_values.Length; i++)
                {
                    this.male_values[i] = reader.ReadInt32();
                }
            }
        }
    }
}
