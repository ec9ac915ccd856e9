/*
 * Describes a non-dance interaction between an initiator and an acceptor for babies. It carries
 * per-gender action and effect names for its prepare, stand, move and end phases, plus cooldown,
 * item and growth values. _Load assigns these fields and inherited BaseNonDanceActionTemplate
 * fields from one BinaryReader, interleaving the two sets in strictly alphabetical name order.
 * Enums arrive as member-name strings, strings as flag-then-value pairs and numbers unflagged, so
 * reordering any read shifts every later one.
 */
using System;
using System.IO;

namespace Metadata
{
    [System.Serializable]
    public class BabyNonDanceActionTemplate : BaseNonDanceActionTemplate
    {
        /// <summary>
        /// Paired with the inherited initiator_gender, which is read further down the stream.
        /// </summary>
        public Gender acceptor_gender;
        public bool is_child_action;
        public int action_restrict_girl;
        /// <summary>
        /// Initiator phases carry both an action and a gfx name per gender, and acceptor phases
        /// carry only an action name; the end phase has the extra end_gfx_baby_* names.
        /// </summary>
        public string prepare_action_initiator_girl;
        public string prepare_gfx_initiator_girl;
        public string stand_action_initiator_girl;
        public string stand_gfx_initiator_girl;
        public string move_action_initiator_girl;
        public string move_gfx_initiator_girl;
        public string end_action_initiator_girl;
        public string end_gfx_initiator_girl;
        public string prepare_action_acceptor_girl;
        public string stand_action_acceptor_girl;
        public string move_action_acceptor_girl;
        public string end_action_acceptor_girl;
        public string prepare_action_initiator_boy;
        public string prepare_gfx_initiator_boy;
        public string stand_action_initiator_boy;
        public string stand_gfx_initiator_boy;
        public string move_action_initiator_boy;
        public string move_gfx_initiator_boy;
        public string end_action_initiator_boy;
        public string end_gfx_initiator_boy;
        public string prepare_action_acceptor_boy;
        public string stand_action_acceptor_boy;
        public string move_action_acceptor_boy;
        public string end_action_acceptor_boy;
        public string end_gfx_baby_boy;
        public string end_gfx_baby_girl;
        public string gfx_path;
        public BipRoationType bip_rotation;
        public float cd_time;
        public int erase_cd_item;
        public int erase_cd_item_numPerMinute;
        public int activity_add;
        public int mettle_type;
        public int mettle_add;

        protected override void _Load(BinaryReader reader)
        {
            // Enum.Parse matches the stored member name case-sensitively and throws
            // ArgumentException on text it cannot match, which stops the load with earlier fields
            // already set.
            acceptor_gender = (Gender)Enum.Parse(typeof(Gender), reader.ReadString());
            // action_restrict and action_type are inherited; they are read here because their
            // names fall alphabetically between acceptor_gender and activity_add.
            action_restrict = reader.ReadInt32();
            action_restrict_girl = reader.ReadInt32();
            action_type = (ActionType)Enum.Parse(typeof(ActionType), reader.ReadString());
            activity_add = reader.ReadInt32();
            bip_rotation = (BipRoationType)Enum.Parse(typeof(BipRoationType), reader.ReadString());
            cd_time = reader.ReadSingle();
            // Each flagged string reads a boolean first and a length-prefixed string only when it
            // is true; a false flag leaves the field as it was, which is null on a fresh instance.
            if (reader.ReadBoolean())
            {
                command = reader.ReadString();
            }
            // The eight end_* strings follow: four actions, two baby effects and two initiator
            // effects, ordered acceptor before initiator and boy before girl.
            if (reader.ReadBoolean())
            {
                end_action_acceptor_boy = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                end_action_acceptor_girl = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                end_action_initiator_boy = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                end_action_initiator_girl = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                end_gfx_baby_boy = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                end_gfx_baby_girl = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                end_gfx_initiator_boy = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                end_gfx_initiator_girl = reader.ReadString();
            }
            // Both cooldown-item values are plain ints with no flags.
            erase_cd_item = reader.ReadInt32();
            erase_cd_item_numPerMinute = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                gfx_path = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                icon_path = reader.ReadString();
            }
            // id, then initiator_gender, are inherited values placed after icon_path by the name
            // order.
            id = reader.ReadInt32();
            initiator_gender = (Gender)Enum.Parse(typeof(Gender), reader.ReadString());
            // is_child_action is a single unflagged byte read by ReadBoolean, where any nonzero
            // byte reads as true.
            is_child_action = reader.ReadBoolean();
            // mettle_add comes before mettle_type because of the alphabetical order, which is the
            // reverse of their declaration order.
            mettle_add = reader.ReadInt32();
            mettle_type = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                move_action_acceptor_boy = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                move_action_acceptor_girl = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                move_action_initiator_boy = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                move_action_initiator_girl = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                move_gfx_initiator_boy = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                move_gfx_initiator_girl = reader.ReadString();
            }
            // move_speed, need_tool, room_action_type, show_in_list and ver are inherited values
            // interleaved at their alphabetical positions.
            move_speed = reader.ReadSingle();
            if (reader.ReadBoolean())
            {
                name = reader.ReadString();
            }
            need_tool = reader.ReadBoolean();
            if (reader.ReadBoolean())
            {
                prepare_action_acceptor_boy = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                prepare_action_acceptor_girl = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                prepare_action_initiator_boy = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                prepare_action_initiator_girl = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                prepare_gfx_initiator_boy = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                prepare_gfx_initiator_girl = reader.ReadString();
            }
            room_action_type = reader.ReadInt32();
            show_in_list = reader.ReadBoolean();
            if (reader.ReadBoolean())
            {
                stand_action_acceptor_boy = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                stand_action_acceptor_girl = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                stand_action_initiator_boy = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                stand_action_initiator_girl = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                stand_gfx_initiator_boy = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                stand_gfx_initiator_girl = reader.ReadString();
            }
            // ver is the final value; a stream that ends early throws EndOfStreamException at
            // whichever read runs out.
            ver = reader.ReadInt32();
        }
    }
}
