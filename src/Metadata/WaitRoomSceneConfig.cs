/*
 * Loads wait-room scene settings: five optional integer index lists, the inherited name, and an
 * optional array of Scene structs. Beyond the lists in PlayRoomSceneConfig it adds
 * createRoomListIndexs, which is read first. Scene elements carry no per-element flags, so every
 * slot is created from a type name and loaded.
 */
namespace Metadata
{
    using System;
    using System.IO;

    [Serializable]
    internal class WaitRoomSceneConfig : Config
    {
        public Scene[] scenes;
        public int[] newhandHallSceneIndexs;
        public int[] normalHallSceneIndexs;
        public int[] pvpHallSceneIndexs;
        public int[] freeHallSceneIndexs;
        public int[] createRoomListIndexs;

        protected override void _Load(BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                // Integer arrays have no per-element flag: a count of 2 is followed directly by 8
                // bytes of values.
                this.createRoomListIndexs = new int[reader.ReadInt32()];
                for (int i = 0; i < this.createRoomListIndexs.Length; i++)
                {
                    this.createRoomListIndexs[i] = reader.ReadInt32();
                }
            }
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
                this.scenes = new Scene[reader.ReadInt32()];
                for (int i = 0; i < this.scenes.Length; i++)
                {
                    // The created object is unboxed into the Scene slot; as a struct, each slot
                    // holds a value and is never null.
                    this.scenes[i] = (Scene) SerializeObjectFactory.Create(reader.ReadString());
                    // Calling Load on the array element fills that slot in place; loading a local
                    // copy would leave the array unchanged.
                    this.scenes[i].Load(reader);
                }
            }
        }
    }
}
