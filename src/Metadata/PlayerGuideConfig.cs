/*
 * Reads guide settings: two integer guide ids first with no flags, the inherited name, a date kept
 * as an unparsed string, a list of nested TaskFinishedGuide records created by type name, and an
 * optional list of task ids. The nested class reads its own three fields when each record's Load
 * runs.
 */
namespace Metadata
{
    using System;
    using System.IO;

    [Serializable]
    internal class PlayerGuideConfig : Config
    {
        public int[] tasksNeedGuide;
        public int acceptTaskGuideID;
        public int getAwardTaskGuideID;
        public TaskFinishedGuide[] taskFinishedGuides;
        public string playerGuideDisableRoleCreateDate;

        protected override void _Load(BinaryReader reader)
        {
            this.acceptTaskGuideID = reader.ReadInt32();
            this.getAwardTaskGuideID = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                // The value stays a raw string; no date parsing happens during the load, so a
                // malformed value is not detected here.
                this.playerGuideDisableRoleCreateDate = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.taskFinishedGuides = new TaskFinishedGuide[reader.ReadInt32()];
                for (int i = 0; i < this.taskFinishedGuides.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        // A false element flag skips both the type name and the body, leaving that
                        // slot null.
                        this.taskFinishedGuides[i] = (TaskFinishedGuide) SerializeObjectFactory.Create(reader.ReadString());
                        this.taskFinishedGuides[i].Load(reader);
                    }
                }
            }
            if (reader.ReadBoolean())
            {
                this.tasksNeedGuide = new int[reader.ReadInt32()];
                for (int i = 0; i < this.tasksNeedGuide.Length; i++)
                {
                    this.tasksNeedGuide[i] = reader.ReadInt32();
                }
            }
        }

        /// <summary>
        /// Nested record whose body is guideID, then an optional string list with per-element
        /// flags, then taskID, so the two ints are separated by the variable-length list.
        /// </summary>
        [Serializable]
        public class TaskFinishedGuide : SerializableMetadata
        {
            public int taskID;
            public int guideID;
            public string[] notifyUrl;

            protected override void _Load(BinaryReader reader)
            {
                this.guideID = reader.ReadInt32();
                if (reader.ReadBoolean())
                {
                    this.notifyUrl = new string[reader.ReadInt32()];
                    for (int i = 0; i < this.notifyUrl.Length; i++)
                    {
                        if (reader.ReadBoolean())
                        {
                            this.notifyUrl[i] = reader.ReadString();
                        }
                    }
                }
                this.taskID = reader.ReadInt32();
            }
        }
    }
}
