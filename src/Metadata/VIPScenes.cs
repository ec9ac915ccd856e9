/*
 * Reads the inherited name and two lists of scene and VIP-level pairs, play-room entries before
 * wait-room entries, each element created by type name and loaded as a SceneID_VipLvLimit.
 */
namespace Metadata
{
    using System;
    using System.IO;

    [Serializable]
    internal class VIPScenes : Config
    {
        public SceneID_VipLvLimit[] waitRoomScenes;
        public SceneID_VipLvLimit[] playRoomScenes;

        protected override void _Load(BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.playRoomScenes = new SceneID_VipLvLimit[reader.ReadInt32()];
                for (int i = 0; i < this.playRoomScenes.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        // Each present element costs a flag byte, a length-prefixed type name and
                        // an 8-byte body; a false flag consumes just the one byte and leaves the
                        // slot null.
                        this.playRoomScenes[i] = (SceneID_VipLvLimit) SerializeObjectFactory.Create(reader.ReadString());
                        this.playRoomScenes[i].Load(reader);
                    }
                }
            }
            if (reader.ReadBoolean())
            {
                this.waitRoomScenes = new SceneID_VipLvLimit[reader.ReadInt32()];
                // The second list uses the same per-element layout as the first.
                for (int j = 0; j < this.waitRoomScenes.Length; j++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.waitRoomScenes[j] = (SceneID_VipLvLimit) SerializeObjectFactory.Create(reader.ReadString());
                        this.waitRoomScenes[j].Load(reader);
                    }
                }
            }
        }
    }
}
