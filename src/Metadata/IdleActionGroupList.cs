/*
 * Loads idle action groups along with a default group id, interval and leaving-state timings, and
 * the inherited name, from a binary stream. Each group is an id with separate boy and girl action
 * name arrays. Groups are built by type name through SerializeObjectFactory and then filled by
 * Load, and all reads follow alphabetical field order.
 */
using System;
using System.IO;
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;

namespace Metadata
{
    [Serializable]
    class IdleActionGroupList : Config
    {
        /// <summary>
        /// This is null if its flag was false, and individual groups can also be null.
        /// </summary>
        public IdleActionGroupList.IdleActionGroup[] groups = null;
        public int DefaultIdleActionGroupID;
        public float IdleActionIntervalTimeMin;
        public float IdleActionIntervalTimeMax;
        public float LeavingStateTime;
        [Serializable]
        public class IdleActionGroup: SerializableMetadata
        {
            public int id;
            public string[] actions_boy = null;
            public string[] actions_girl = null;

            /// <summary>
            /// Within a group, both action arrays come before id, and each action string has its
            /// own presence flag, so entries can be null.
            /// </summary>
            protected override void _Load(BinaryReader reader)
            {
                // write actions_boy
                if(reader.ReadBoolean())
                {
                    int actions_boycount = reader.ReadInt32();
                    this.actions_boy = new string[actions_boycount];
                    for(int actions_boy_i = 0; actions_boy_i < actions_boycount; actions_boy_i++)
                    {
                        if(reader.ReadBoolean())
                            this.actions_boy[actions_boy_i] = reader.ReadString();
                        else
                            this.actions_boy[actions_boy_i] = null;
                    }
                }
                // write actions_girl
                if(reader.ReadBoolean())
                {
                    int actions_girlcount = reader.ReadInt32();
                    this.actions_girl = new string[actions_girlcount];
                    for(int actions_girl_i = 0; actions_girl_i < actions_girlcount; actions_girl_i++)
                    {
                        if(reader.ReadBoolean())
                            this.actions_girl[actions_girl_i] = reader.ReadString();
                        else
                            this.actions_girl[actions_girl_i] = null;
                    }
                }
                // write id
                id = reader.ReadInt32();
            }
        }
        /// <summary>
        /// DefaultIdleActionGroupID is read first as a bare Int32, and this loader does not check
        /// that it matches any group's id. After the groups come three bare floats, with
        /// IdleActionIntervalTimeMax read before IdleActionIntervalTimeMin because of sorted order;
        /// nothing here relates the two values.
        /// </summary>
        protected override void _Load(BinaryReader reader)
        {
            // write DefaultIdleActionGroupID
            DefaultIdleActionGroupID = reader.ReadInt32();
            // write groups
            if(reader.ReadBoolean())
            {
                int groupscount = reader.ReadInt32();
                this.groups = new IdleActionGroupList.IdleActionGroup[groupscount];
                for(int groups_i = 0; groups_i < groupscount; groups_i++)
                {
                    if(reader.ReadBoolean())
                    {
                        // The cast throws if the factory builds another type. Load has to consume
                        // this group's bytes before the next group flag is read.
                        this.groups[groups_i] = (IdleActionGroupList.IdleActionGroup)SerializeObjectFactory.Create(reader.ReadString());
                        this.groups[groups_i].Load(reader);
                    }
                    else
                        this.groups[groups_i] = null;
                }
            }
            // write IdleActionIntervalTimeMax
            IdleActionIntervalTimeMax = reader.ReadSingle();
            // write IdleActionIntervalTimeMin
            IdleActionIntervalTimeMin = reader.ReadSingle();
            // write LeavingStateTime
            LeavingStateTime = reader.ReadSingle();
            // write name
            if(reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }
        }
    }
}
