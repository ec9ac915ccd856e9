/*
 * Holds a baby pose with its pose id, display order, item and required item ids, and male and
 * female pose names. _Load reads these alphabetically by field name starting with
 * female_pose_name; both pose names and name are flagged and stay null when absent.
 */
using System;
using System.IO;

namespace Metadata
{
    [System.Serializable]
    public class BabyPoseTemplate : Template
    {
        public int pose_id;
        public int show_order_index;
        public int item_id;
        public int require_item_id;
        public string male_pose_name;
        public string female_pose_name;

        protected override void _Load(BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                female_pose_name = reader.ReadString();
            }
            id = reader.ReadInt32();
            item_id = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                male_pose_name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                name = reader.ReadString();
            }
            pose_id = reader.ReadInt32();
            require_item_id = reader.ReadInt32();
            show_order_index = reader.ReadInt32();
        }
    }
}
