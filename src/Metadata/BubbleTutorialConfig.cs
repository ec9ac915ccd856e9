/*
 * Populates a tutorial configuration by reading every field from a binary stream in one fixed
 * sequence, sorted by field name rather than declaration order. Strings and arrays carry a leading
 * boolean presence flag, while plain integers such as the beat length and the two ids are read
 * directly with no flag. The reader must sit at the start of this record, and the sequence must
 * match whatever wrote it, because no field is tagged.
 */
namespace Metadata
{
    using System;
    using System.IO;

    [Serializable]
    internal class BubbleTutorialConfig : Config
    {
        public int musicId;
        public int sceneId;
        public string maleLeisureAction;
        public string femaleLeisureAction;
        public int leisureBeatLength;
        public string[] speakings;
        public string shadowShowHint;
        public string toTutorialHint;
        public string notifyRoomOtherPlayerMsg;
        public int[] longSection;
        public int[] longSectionMiss;
        public int[] bubbleSpaceSection;
        public int[] bubbleCtrlSection;
        public int[] bubbleSectionMiss;

        protected override void _Load(BinaryReader reader)
        {
            // The record opens with the flag for bubbleCtrlSection; a negative count would make
            // the array allocation throw OverflowException.
            if (reader.ReadBoolean())
            {
                this.bubbleCtrlSection = new int[reader.ReadInt32()];
                for (int i = 0; i < this.bubbleCtrlSection.Length; i++)
                {
                    this.bubbleCtrlSection[i] = reader.ReadInt32();
                }
            }
            if (reader.ReadBoolean())
            {
                this.bubbleSectionMiss = new int[reader.ReadInt32()];
                for (int i = 0; i < this.bubbleSectionMiss.Length; i++)
                {
                    this.bubbleSectionMiss[i] = reader.ReadInt32();
                }
            }
            if (reader.ReadBoolean())
            {
                this.bubbleSpaceSection = new int[reader.ReadInt32()];
                for (int i = 0; i < this.bubbleSpaceSection.Length; i++)
                {
                    this.bubbleSpaceSection[i] = reader.ReadInt32();
                }
            }
            if (reader.ReadBoolean())
            {
                this.femaleLeisureAction = reader.ReadString();
            }
            // No presence flag precedes this or the other int fields, so they are always read;
            // adding a flag check here would shift every later field.
            this.leisureBeatLength = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                this.longSection = new int[reader.ReadInt32()];
                for (int i = 0; i < this.longSection.Length; i++)
                {
                    this.longSection[i] = reader.ReadInt32();
                }
            }
            if (reader.ReadBoolean())
            {
                this.longSectionMiss = new int[reader.ReadInt32()];
                for (int i = 0; i < this.longSectionMiss.Length; i++)
                {
                    this.longSectionMiss[i] = reader.ReadInt32();
                }
            }
            if (reader.ReadBoolean())
            {
                this.maleLeisureAction = reader.ReadString();
            }
            this.musicId = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                // name is not declared in this class; it is inherited, and it is read at its
                // name-ordered slot between musicId and notifyRoomOtherPlayerMsg.
                this.name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.notifyRoomOtherPlayerMsg = reader.ReadString();
            }
            this.sceneId = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                this.shadowShowHint = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                // Each string element has its own flag, so an element can stay null even when the
                // array exists; for example, count 2 with flags true,false leaves speakings[1]
                // null.
                this.speakings = new string[reader.ReadInt32()];
                for (int i = 0; i < this.speakings.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.speakings[i] = reader.ReadString();
                    }
                }
            }
            if (reader.ReadBoolean())
            {
                this.toTutorialHint = reader.ReadString();
            }
        }
    }
}
