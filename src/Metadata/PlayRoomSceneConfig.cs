/*
 * Loads scene settings for play rooms: four optional lists of integer indexes, the inherited name,
 * and an optional array of Scene values. Unlike the other object arrays in this format, scene
 * entries have no per-element presence flag, so every slot is created from a type name and then
 * loaded.
 */
namespace Metadata
{
    using System;
    using System.IO;

    [Serializable]
    internal class PlayRoomSceneConfig : Config
    {
        public Scene[] scenes;
        public int[] newhandHallSceneIndexs;
        public int[] normalHallSceneIndexs;
        public int[] pvpHallSceneIndexs;
        public int[] freeHallSceneIndexs;

        protected override void _Load(BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                this.freeHallSceneIndexs = new int[reader.ReadInt32()];
                for (int i = 0; i < this.freeHallSceneIndexs.Length; i++)
                {
                    this.freeHallSceneIndexs[i] = reader.ReadInt32();
                }
            }
            if (reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.newhandHallSceneIndexs = new int[reader.ReadInt32()];
                for (int i = 0; i < this.newhandHallSceneIndexs.Length; i++)
                {
                    this.newhandHallSceneIndexs[i] = reader.ReadInt32();
                }
            }
            if (reader.ReadBoolean())
            {
                this.normalHallSceneIndexs = new int[reader.ReadInt32()];
                for (int i = 0; i < this.normalHallSceneIndexs.Length; i++)
                {
                    this.normalHallSceneIndexs[i] = reader.ReadInt32();
                }
            }
            if (reader.ReadBoolean())
            {
                this.pvpHallSceneIndexs = new int[reader.ReadInt32()];
                for (int i = 0; i < this.pvpHallSceneIndexs.Length; i++)
                {
                    this.pvpHallSceneIndexs[i] = reader.ReadInt32();
                }
            }
            if (reader.ReadBoolean())
            {
                // Scene is a struct, so the cast unboxes the created object into the array slot.
                this.scenes = new Scene[reader.ReadInt32()];
                for (int i = 0; i < this.scenes.Length; i++)
                {
                    this.scenes[i] = (Scene) SerializeObjectFactory.Create(reader.ReadString());
                    // Load is called directly on the array element, which the language treats as a
                    // variable, so the struct in the slot is filled in place; copying it to a
                    // local first would leave the slot holding only the created defaults.
                    this.scenes[i].Load(reader);
                }
            }
        }
    }
}
