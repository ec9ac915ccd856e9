/*
 * Loads a list of LoversNearGfxItem entries. Each entry pairs male and female equipment id arrays
 * with a LoversNearGfx value per side and a nearDistance float. The outer _Load reads the list and
 * then the name. Each present item is created from a type-name string through
 * SerializeObjectFactory.Create and then loads itself from the same reader.
 */
using System;

namespace Metadata 
{
    [Serializable]
    public class MarryLoversNearGfxConfig : Config 
    {
        [Serializable]
        public class LoversNearGfxItem : SerializableMetadata 
        {
            public int[] maleEquipIds;

            public int[] femaleEquipIds;

            public LoversNearGfx maleLoverNearGfx;

            public LoversNearGfx femaleLoverNearGfx;

            public float nearDistance;

            public LoversNearGfxItem() 
            {
            }

            protected override void _Load(global::System.IO.BinaryReader reader) 
            {
                if (reader.ReadBoolean()) 
                {
                    this.femaleEquipIds = new int[reader.ReadInt32()];
                    for (int i = 0; i < this.femaleEquipIds.Length; i++) 
                    {
                        this.femaleEquipIds[i] = reader.ReadInt32();
                    }
                }
                // The enum is stored as a string and converted with Enum.Parse, which throws
                // ArgumentException if the text cannot be parsed as a LoversNearGfx value. Unlike
                // the arrays it has no presence flag, so a value is always required.
                this.femaleLoverNearGfx = (LoversNearGfx)global::System.Enum.Parse(typeof(LoversNearGfx), reader.ReadString());
                if (reader.ReadBoolean()) 
                {
                    this.maleEquipIds = new int[reader.ReadInt32()];
                    for (int j = 0; j < this.maleEquipIds.Length; j++) 
                    {
                        this.maleEquipIds[j] = reader.ReadInt32();
                    }
                }
                this.maleLoverNearGfx = (LoversNearGfx)global::System.Enum.Parse(typeof(LoversNearGfx), reader.ReadString());
                // nearDistance is read last, as a Single with no flag.
                this.nearDistance = reader.ReadSingle();
            }
        }

        public MarryLoversNearGfxConfig.LoversNearGfxItem[] loverNearGfxItems;

        public MarryLoversNearGfxConfig() 
        {
        }

        protected override void _Load(global::System.IO.BinaryReader reader) 
        {
            if (reader.ReadBoolean()) 
            {
                // A negative item count makes this allocation throw OverflowException before any
                // item is read.
                this.loverNearGfxItems = new MarryLoversNearGfxConfig.LoversNearGfxItem[reader.ReadInt32()];
                for (int i = 0; i < this.loverNearGfxItems.Length; i++) 
                {
                    if (reader.ReadBoolean()) 
                    {
                        this.loverNearGfxItems[i] = (MarryLoversNearGfxConfig.LoversNearGfxItem)SerializeObjectFactory.Create(reader.ReadString());
                        this.loverNearGfxItems[i].Load(reader);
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
