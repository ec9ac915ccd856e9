/*
 * Deserializes item, shop, music and task metadata records from a BinaryReader. Each type has one
 * _Load override that assigns its fields in a single fixed pass with no field tags, so byte order
 * alone decides which value lands in which field. In every method shown, the reads run in
 * alphabetical order of the field names, not in declaration order. Optional strings and arrays
 * carry a leading Boolean presence flag, and enums travel as their names. Nested records are
 * created by SerializeObjectFactory.Create from a type-name string, then read from the same reader
 * through Load, inline in the parent's sequence.
 */
using System;
using UnityEngine;

namespace Metadata
{
    /// <summary>
    /// Reads the common item record with nothing added: 26 values, nine of them optional strings
    /// and two of them enum names. Each other IvtrItemTemplate subclass below reads this same
    /// sequence itself, without calling a base _Load, and inserts its own fields at their
    /// alphabetical slots. This method is therefore the baseline layout to compare the others
    /// against.
    /// </summary>
    [Serializable]
    public class EquipmentTemplate : IvtrItemTemplate
    {
        protected override void _Load(System.IO.BinaryReader reader)
        {
            // ReadBoolean consumes one byte, and any nonzero byte counts as true. A
            // length-prefixed string follows only when the flag is true. When it is false nothing
            // more is consumed and attach_file keeps whatever it held before. Example: the bytes
            // 01 03 61 62 63 give "abc", while a lone 00 moves straight on to can_recharge.
            if (reader.ReadBoolean())
            {
                attach_file = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                boy_icon_name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                boy_model_path = reader.ReadString();
            }
            // Each of these is a four-byte little-endian Int32 read unconditionally, so it has no
            // presence flag and is overwritten on every load.
            can_recharge = reader.ReadInt32();
            can_sell = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                class_name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                description = reader.ReadString();
            }
            // The enum is stored as its name. Enum.Parse throws ArgumentException for a name that
            // ItemType does not define, which aborts the load part-way and leaves earlier fields
            // already assigned. The boxed result is converted through int back to ItemType.
            element_type = (ItemType)(int)System.Enum.Parse(typeof(ItemType), reader.ReadString());
            equip_location = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                fileName = reader.ReadString();
            }
            gender = (Gender)(int)System.Enum.Parse(typeof(Gender), reader.ReadString());
            if (reader.ReadBoolean())
            {
                girl_icon_name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                girl_model_path = reader.ReadString();
            }
            // id comes after the girl_* fields because of the alphabetical sequence. Moving this
            // read would shift every value that follows it.
            id = reader.ReadInt32();
            is_baby_item = reader.ReadInt32();
            // luxury is a one-byte Boolean while is_baby_item just before it is a four-byte Int32.
            // Each width must match the stream, or every later read is misaligned.
            luxury = reader.ReadBoolean();
            if (reader.ReadBoolean())
            {
                name = reader.ReadString();
            }
            name_color = reader.ReadInt32();
            pilelimit = reader.ReadInt32();
            price = reader.ReadInt32();
            proc_type = reader.ReadInt32();
            // Four-byte IEEE single-precision float.
            scale = reader.ReadSingle();
            sell_coin_type = reader.ReadInt32();
            sub_category = reader.ReadInt32();
            sub_category2 = reader.ReadInt32();
            // ver is the last value of this record. If the stream ends sooner, BinaryReader throws
            // EndOfStreamException, and the fields read so far stay assigned.
            ver = reader.ReadInt32();
        }
    }

    /// <summary>
    /// Adornment item record: the common layout plus bone_name (right after attach_file), hasAI
    /// (after girl_model_path) and is_only_mesh (after is_baby_item).
    /// </summary>
    [Serializable]
    public class AdormentTemplate : IvtrItemTemplate
    {
        /// <summary>
        /// Read as a four-byte Int32, not as a Boolean.
        /// </summary>
        public int is_only_mesh;
        /// <summary>
        /// Read as a single byte.
        /// </summary>
        public bool hasAI;
        /// <summary>
        /// Optional. It stays null on a new object when its presence flag is false.
        /// </summary>
        public string bone_name;

        protected override void _Load(System.IO.BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                attach_file = reader.ReadString();
            }
            // bone_name sits between attach_file and boy_icon_name. From here on the byte layout
            // departs from EquipmentTemplate's, so streams of the two types are not
            // interchangeable.
            if (reader.ReadBoolean())
            {
                bone_name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                boy_icon_name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                boy_model_path = reader.ReadString();
            }
            can_recharge = reader.ReadInt32();
            can_sell = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                class_name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                description = reader.ReadString();
            }
            element_type = (ItemType)(int)System.Enum.Parse(typeof(ItemType), reader.ReadString());
            equip_location = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                fileName = reader.ReadString();
            }
            gender = (Gender)(int)System.Enum.Parse(typeof(Gender), reader.ReadString());
            if (reader.ReadBoolean())
            {
                girl_icon_name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                girl_model_path = reader.ReadString();
            }
            // One byte between girl_model_path and id.
            hasAI = reader.ReadBoolean();
            id = reader.ReadInt32();
            is_baby_item = reader.ReadInt32();
            // A further four bytes, right after is_baby_item.
            is_only_mesh = reader.ReadInt32();
            luxury = reader.ReadBoolean();
            if (reader.ReadBoolean())
            {
                name = reader.ReadString();
            }
            name_color = reader.ReadInt32();
            pilelimit = reader.ReadInt32();
            price = reader.ReadInt32();
            proc_type = reader.ReadInt32();
            scale = reader.ReadSingle();
            sell_coin_type = reader.ReadInt32();
            sub_category = reader.ReadInt32();
            sub_category2 = reader.ReadInt32();
            ver = reader.ReadInt32();
        }
    }

    /// <summary>
    /// Adds two optional nested FlyActions blocks to the adornment record. Its _Load repeats every
    /// inherited read instead of calling AdormentTemplate's. femaleFlyActions goes after
    /// equip_location and maleFlyActions after luxury, in keeping with the alphabetical order.
    /// </summary>
    [Serializable]
    public class FlyAdornmentTemplate : AdormentTemplate
    {
        /// <summary>
        /// Stays null when its presence flag is false, so a record may carry a block for one of the
        /// two fields only.
        /// </summary>
        public FlyActions maleFlyActions = null;
        public FlyActions femaleFlyActions = null;
        /// <summary>
        /// Its _Load reads seven Int32 values and seven Single values, 56 bytes, with no presence
        /// flags. Once the type name has been read, the next 56 bytes belong to this block.
        /// </summary>
        [Serializable]
        public class FlyActions : SerializableMetadata
        {
            public int standId;
            public int walkId;
            public int flyToNormalLinkId;
            public int normalToFlyLinkId;
            public int poseId_Scene;
            public int linkId_SceneToVote;
            public int poseId_Vote;
            public float standCameraOffsetX;
            public float standCameraOffsetY;
            public float standCameraOffsetZ;
            public float standCameraOrientationX;
            public float standCameraOrientationY;
            public float standCameraOrientationZ;
            public float speed;
            /// <summary>
            /// Alphabetical order again. speed comes between poseId_Vote and the camera offsets,
            /// and standId and walkId come last, after the six camera floats. Each axis component
            /// is one Single, read X, Y, Z.
            /// </summary>
            protected override void _Load(System.IO.BinaryReader reader)
            {
                flyToNormalLinkId = reader.ReadInt32();
                linkId_SceneToVote = reader.ReadInt32();
                normalToFlyLinkId = reader.ReadInt32();
                poseId_Scene = reader.ReadInt32();
                poseId_Vote = reader.ReadInt32();
                speed = reader.ReadSingle();
                standCameraOffsetX = reader.ReadSingle();
                standCameraOffsetY = reader.ReadSingle();
                standCameraOffsetZ = reader.ReadSingle();
                standCameraOrientationX = reader.ReadSingle();
                standCameraOrientationY = reader.ReadSingle();
                standCameraOrientationZ = reader.ReadSingle();
                standId = reader.ReadInt32();
                walkId = reader.ReadInt32();
            }
        }
        protected override void _Load(System.IO.BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                attach_file = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                bone_name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                boy_icon_name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                boy_model_path = reader.ReadString();
            }
            can_recharge = reader.ReadInt32();
            can_sell = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                class_name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                description = reader.ReadString();
            }
            element_type = (ItemType)(int)System.Enum.Parse(typeof(ItemType), reader.ReadString());
            equip_location = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                // The string names the type for SerializeObjectFactory.Create. The cast throws
                // InvalidCastException if the created object is not a FlyActions, and a null
                // result fails on the Load call. Load then reads the block from the same reader,
                // so its bytes sit inline between equip_location and fileName.
                femaleFlyActions = (FlyActions)SerializeObjectFactory.Create(reader.ReadString());
                femaleFlyActions.Load(reader);
            }
            if (reader.ReadBoolean())
            {
                fileName = reader.ReadString();
            }
            gender = (Gender)(int)System.Enum.Parse(typeof(Gender), reader.ReadString());
            if (reader.ReadBoolean())
            {
                girl_icon_name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                girl_model_path = reader.ReadString();
            }
            hasAI = reader.ReadBoolean();
            id = reader.ReadInt32();
            is_baby_item = reader.ReadInt32();
            is_only_mesh = reader.ReadInt32();
            luxury = reader.ReadBoolean();
            if (reader.ReadBoolean())
            {
                // Same pattern for the male block, placed after luxury and before name's presence
                // flag.
                maleFlyActions = (FlyActions)SerializeObjectFactory.Create(reader.ReadString());
                maleFlyActions.Load(reader);
            }
            if (reader.ReadBoolean())
            {
                name = reader.ReadString();
            }
            name_color = reader.ReadInt32();
            pilelimit = reader.ReadInt32();
            price = reader.ReadInt32();
            proc_type = reader.ReadInt32();
            scale = reader.ReadSingle();
            sell_coin_type = reader.ReadInt32();
            sub_category = reader.ReadInt32();
            sub_category2 = reader.ReadInt32();
            ver = reader.ReadInt32();
        }
    }

    /// <summary>
    /// Common item layout plus recover_number, an Int32 read between proc_type and scale.
    /// </summary>
    [Serializable]
    public class CareerEnergyCardTemplate : IvtrItemTemplate
    {
        public int recover_number;

        protected override void _Load(System.IO.BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                attach_file = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                boy_icon_name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                boy_model_path = reader.ReadString();
            }
            can_recharge = reader.ReadInt32();
            can_sell = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                class_name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                description = reader.ReadString();
            }
            element_type = (ItemType)(int)System.Enum.Parse(typeof(ItemType), reader.ReadString());
            equip_location = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                fileName = reader.ReadString();
            }
            gender = (Gender)(int)System.Enum.Parse(typeof(Gender), reader.ReadString());
            if (reader.ReadBoolean())
            {
                girl_icon_name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                girl_model_path = reader.ReadString();
            }
            id = reader.ReadInt32();
            is_baby_item = reader.ReadInt32();
            luxury = reader.ReadBoolean();
            if (reader.ReadBoolean())
            {
                name = reader.ReadString();
            }
            name_color = reader.ReadInt32();
            pilelimit = reader.ReadInt32();
            price = reader.ReadInt32();
            proc_type = reader.ReadInt32();
            recover_number = reader.ReadInt32();
            scale = reader.ReadSingle();
            sell_coin_type = reader.ReadInt32();
            sub_category = reader.ReadInt32();
            sub_category2 = reader.ReadInt32();
            ver = reader.ReadInt32();
        }
    }

    /// <summary>
    /// Its _Load reads exactly the same sequence as FlyAdornmentTemplate's, field for field, and
    /// adds no field. Neither method calls a shared routine, so a change to one layout is not
    /// picked up by the other.
    /// </summary>
    [Serializable]
    public class RideAdornmentTemplate : FlyAdornmentTemplate
    {
        protected override void _Load(System.IO.BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                attach_file = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                bone_name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                boy_icon_name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                boy_model_path = reader.ReadString();
            }
            can_recharge = reader.ReadInt32();
            can_sell = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                class_name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                description = reader.ReadString();
            }
            element_type = (ItemType)(int)System.Enum.Parse(typeof(ItemType), reader.ReadString());
            equip_location = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                femaleFlyActions = (FlyActions)SerializeObjectFactory.Create(reader.ReadString());
                femaleFlyActions.Load(reader);
            }
            if (reader.ReadBoolean())
            {
                fileName = reader.ReadString();
            }
            gender = (Gender)(int)System.Enum.Parse(typeof(Gender), reader.ReadString());
            if (reader.ReadBoolean())
            {
                girl_icon_name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                girl_model_path = reader.ReadString();
            }
            hasAI = reader.ReadBoolean();
            id = reader.ReadInt32();
            is_baby_item = reader.ReadInt32();
            is_only_mesh = reader.ReadInt32();
            luxury = reader.ReadBoolean();
            if (reader.ReadBoolean())
            {
                maleFlyActions = (FlyActions)SerializeObjectFactory.Create(reader.ReadString());
                maleFlyActions.Load(reader);
            }
            if (reader.ReadBoolean())
            {
                name = reader.ReadString();
            }
            name_color = reader.ReadInt32();
            pilelimit = reader.ReadInt32();
            price = reader.ReadInt32();
            proc_type = reader.ReadInt32();
            scale = reader.ReadSingle();
            sell_coin_type = reader.ReadInt32();
            sub_category = reader.ReadInt32();
            sub_category2 = reader.ReadInt32();
            ver = reader.ReadInt32();
        }
    }

    /// <summary>
    /// Item record that adds an award list, a list of element icon names, show_type and speed to
    /// the common fields.
    /// </summary>
    [Serializable]
    public class LotteryTemplate : IvtrItemTemplate
    {
        /// <summary>
        /// Not referenced by _Load. The length of element_icons comes from the stream, so a record
        /// may hold a different number of names.
        /// </summary>
        public static readonly int ELEMENT_ICON_COUNT = 5;
        public string show_type;
        /// <summary>
        /// A slot stays null when its own presence flag is false.
        /// </summary>
        public string[] element_icons;
        /// <summary>
        /// Null when the list is absent. A single entry can also be null inside a present list.
        /// </summary>
        public Award[] awards = null;
        public float speed;

        /// <summary>
        /// Nested record: four optional strings, then 17 fixed bytes. These are Int32 collocation,
        /// count and id, a one-byte is_binding, and Int32 life_time. The id here is the award's own
        /// field, separate from the lottery template's id.
        /// </summary>
        [Serializable]
        public class Award : SerializableMetadata
        {
            public int id;
            public int count;
            public int life_time;
            public string award_hint;
            public string award_announce;
            public string award_desc;
            public string award_level;
            public int collocation;
            public bool is_binding;

            protected override void _Load(System.IO.BinaryReader reader)
            {
                if (reader.ReadBoolean())
                {
                    award_announce = reader.ReadString();
                }
                if (reader.ReadBoolean())
                {
                    award_desc = reader.ReadString();
                }
                if (reader.ReadBoolean())
                {
                    award_hint = reader.ReadString();
                }
                if (reader.ReadBoolean())
                {
                    award_level = reader.ReadString();
                }
                collocation = reader.ReadInt32();
                count = reader.ReadInt32();
                id = reader.ReadInt32();
                is_binding = reader.ReadBoolean();
                life_time = reader.ReadInt32();
            }
        }
        protected override void _Load(System.IO.BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                attach_file = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                // Array layout: presence flag, then an Int32 count, then one entry per slot. Each
                // entry has its own flag and, when set, a type name and body. A negative count
                // makes the allocation throw OverflowException. A count of 0 gives an empty array,
                // which differs from the null left when the outer flag is false. Example: 01,
                // count 2, then 01 + name + body, then 00, fills awards[0] and leaves awards[1]
                // null.
                awards = new Award[reader.ReadInt32()];
                for (int i = 0; i < awards.Length; ++i)
                {
                    if (reader.ReadBoolean())
                    {
                        // As with FlyActions, the cast throws InvalidCastException unless the
                        // created object is an Award, and the award body is read inline before the
                        // next slot's flag.
                        awards[i] = (Award)SerializeObjectFactory.Create(reader.ReadString());
                        awards[i].Load(reader);
                    }
                }
            }
            if (reader.ReadBoolean())
            {
                boy_icon_name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                boy_model_path = reader.ReadString();
            }
            can_recharge = reader.ReadInt32();
            can_sell = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                class_name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                description = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                // String arrays use the same count-then-flagged-element layout, so unflagged slots
                // stay null.
                element_icons = new string[reader.ReadInt32()];
                for (int i = 0; i < element_icons.Length; ++i)
                {
                    if (reader.ReadBoolean())
                    {
                        element_icons[i] = reader.ReadString();
                    }
                }
            }
            element_type = (ItemType)(int)System.Enum.Parse(typeof(ItemType), reader.ReadString());
            equip_location = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                fileName = reader.ReadString();
            }
            gender = (Gender)(int)System.Enum.Parse(typeof(Gender), reader.ReadString());
            if (reader.ReadBoolean())
            {
                girl_icon_name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                girl_model_path = reader.ReadString();
            }
            id = reader.ReadInt32();
            is_baby_item = reader.ReadInt32();
            luxury = reader.ReadBoolean();
            if (reader.ReadBoolean())
            {
                name = reader.ReadString();
            }
            name_color = reader.ReadInt32();
            pilelimit = reader.ReadInt32();
            price = reader.ReadInt32();
            proc_type = reader.ReadInt32();
            scale = reader.ReadSingle();
            sell_coin_type = reader.ReadInt32();
            // show_type is an optional string and speed a four-byte Single. Both sort between
            // sell_coin_type and sub_category.
            if (reader.ReadBoolean())
            {
                show_type = reader.ReadString();
            }
            speed = reader.ReadSingle();
            sub_category = reader.ReadInt32();
            sub_category2 = reader.ReadInt32();
            ver = reader.ReadInt32();
        }
    }

    /// <summary>
    /// Item record that adds auto_use and level-based ranges for exp, money and bindcash. Each
    /// triple is declared lower, higher, perlevel but read higher, lower, perlevel, so the read
    /// order, not the declaration order, fixes the layout.
    /// </summary>
    [Serializable]
    public class MoneyExpTemplate : IvtrItemTemplate
    {
        public int player_level;
        public int exp_lower_limit;
        public int exp_higher_limit;
        public int exp_perlevel_add;
        public int money_lower_limit;
        public int money_higher_limit;
        public int money_perlevel_add;
        public int bindcash_lower_limit;
        public int bindcash_higher_limit;
        public int bindcash_perlevel_add;
        public bool auto_use;

        protected override void _Load(System.IO.BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                attach_file = reader.ReadString();
            }
            // auto_use and the bindcash triple come before boy_icon_name because "au" and "bi"
            // sort ahead of "bo".
            auto_use = reader.ReadBoolean();
            // All three are Int32. Swapping two of these reads would not fail; it would silently
            // exchange the values.
            bindcash_higher_limit = reader.ReadInt32();
            bindcash_lower_limit = reader.ReadInt32();
            bindcash_perlevel_add = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                boy_icon_name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                boy_model_path = reader.ReadString();
            }
            can_recharge = reader.ReadInt32();
            can_sell = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                class_name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                description = reader.ReadString();
            }
            element_type = (ItemType)(int)System.Enum.Parse(typeof(ItemType), reader.ReadString());
            equip_location = reader.ReadInt32();
            // The exp triple falls between equip_location and fileName.
            exp_higher_limit = reader.ReadInt32();
            exp_lower_limit = reader.ReadInt32();
            exp_perlevel_add = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                fileName = reader.ReadString();
            }
            gender = (Gender)(int)System.Enum.Parse(typeof(Gender), reader.ReadString());
            if (reader.ReadBoolean())
            {
                girl_icon_name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                girl_model_path = reader.ReadString();
            }
            id = reader.ReadInt32();
            is_baby_item = reader.ReadInt32();
            luxury = reader.ReadBoolean();
            // The money triple falls between luxury and name's presence flag.
            money_higher_limit = reader.ReadInt32();
            money_lower_limit = reader.ReadInt32();
            money_perlevel_add = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                name = reader.ReadString();
            }
            name_color = reader.ReadInt32();
            pilelimit = reader.ReadInt32();
            // player_level sorts between pilelimit and price.
            player_level = reader.ReadInt32();
            price = reader.ReadInt32();
            proc_type = reader.ReadInt32();
            scale = reader.ReadSingle();
            sell_coin_type = reader.ReadInt32();
            sub_category = reader.ReadInt32();
            sub_category2 = reader.ReadInt32();
            ver = reader.ReadInt32();
        }
    }

    /// <summary>
    /// Shop listing record derived from Template rather than IvtrItemTemplate, so none of the
    /// common item fields are read apart from id and name. item_id is a separate field from id. The
    /// numbered groups are read kind by kind: all discounts, then levels, prices and times, rather
    /// than one tier at a time.
    /// </summary>
    [Serializable]
    public class ShopItemTemplate : Template
    {
        public int item_id;
        /// <summary>
        /// Unsigned here and read with ReadUInt32, whereas the item templates read name_color with
        /// ReadInt32. Both take four bytes.
        /// </summary>
        public uint name_color;
        /// <summary>
        /// Two bytes each on the wire (ReadUInt16), range 0 to 65535.
        /// </summary>
        public ushort level1;
        public ushort level2;
        public ushort level3;
        public int price1;
        public int price2;
        public int price3;
        public int time1;
        public int time2;
        public int time3;
        public int discount1;
        public int discount2;
        public int discount3;
        public MoneyType money_type;
        public bool is_hide;
        public bool is_discount;
        public bool is_discount_lock;
        public bool is_binding;
        public bool is_new;
        public bool is_hot;
        public bool is_lover;
        public bool is_luxury;
        public float scale;
        public int trial_level;
        public int daily_times;
        protected override void _Load(System.IO.BinaryReader reader)
        {
            // The eight flags from is_binding to is_new are one byte each and sit between id and
            // item_id.
            daily_times = reader.ReadInt32();
            discount1 = reader.ReadInt32();
            discount2 = reader.ReadInt32();
            discount3 = reader.ReadInt32();
            id = reader.ReadInt32();
            is_binding = reader.ReadBoolean();
            is_discount = reader.ReadBoolean();
            is_discount_lock = reader.ReadBoolean();
            is_hide = reader.ReadBoolean();
            is_hot = reader.ReadBoolean();
            is_lover = reader.ReadBoolean();
            is_luxury = reader.ReadBoolean();
            is_new = reader.ReadBoolean();
            item_id = reader.ReadInt32();
            level1 = reader.ReadUInt16();
            level2 = reader.ReadUInt16();
            level3 = reader.ReadUInt16();
            // Required enum name, with no presence flag. An undefined name throws.
            money_type = (MoneyType)(int)System.Enum.Parse(typeof(MoneyType), reader.ReadString());
            if (reader.ReadBoolean())
            {
                name = reader.ReadString();
            }
            name_color = reader.ReadUInt32();
            price1 = reader.ReadInt32();
            price2 = reader.ReadInt32();
            price3 = reader.ReadInt32();
            scale = reader.ReadSingle();
            time1 = reader.ReadInt32();
            time2 = reader.ReadInt32();
            time3 = reader.ReadInt32();
            trial_level = reader.ReadInt32();
        }
    }

    /// <summary>
    /// Song record derived from Template. duration and level are two-byte unsigned values, and
    /// labels is an optional array of enum names. difficulty, language, style and type are required
    /// enum names, and each must parse for the load to complete.
    /// </summary>
    [Serializable]
    public class MusicTemplate : Template
    {
        public int mp3id;
        public string musicName;
        public string artist;
        public float bpm;
        public Difficulty difficulty;
        public ushort level;
        public ushort duration;
        public Language language;
        public string file;
        public bool isNew;
        public bool isRecommend;
        public MusicStyle style;
        public MusicLabel[] labels;
        public MusicType type;
        public int difficultyLev;
        public bool isIncludeLovers;
        public bool isCrazy;
        public string icon;
        protected override void _Load(System.IO.BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                artist = reader.ReadString();
            }
            bpm = reader.ReadSingle();
            difficulty = (Difficulty)(int)System.Enum.Parse(typeof(Difficulty), reader.ReadString());
            difficultyLev = reader.ReadInt32();
            // Read with ReadUInt16, two bytes.
            duration = reader.ReadUInt16();
            if (reader.ReadBoolean())
            {
                file = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                icon = reader.ReadString();
            }
            id = reader.ReadInt32();
            isCrazy = reader.ReadBoolean();
            isIncludeLovers = reader.ReadBoolean();
            isNew = reader.ReadBoolean();
            isRecommend = reader.ReadBoolean();
            if (reader.ReadBoolean())
            {
                // Unlike the award and icon arrays, labels have no per-element flag. The count is
                // followed directly by that many enum-name strings, and each must parse or
                // Enum.Parse throws.
                labels = new MusicLabel[reader.ReadInt32()];
                for (int i = 0; i < labels.Length; ++i)
                {
                    labels[i] = (MusicLabel)(int)System.Enum.Parse(typeof(MusicLabel), reader.ReadString());
                }
            }
            // Required enum name, read between labels and level.
            language = (Language)(int)System.Enum.Parse(typeof(Language), reader.ReadString());
            level = reader.ReadUInt16();
            mp3id = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                musicName = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                name = reader.ReadString();
            }
            // style and type are the last two values, both required enum names.
            style = (MusicStyle)(int)System.Enum.Parse(typeof(MusicStyle), reader.ReadString());
            type = (MusicType)(int)System.Enum.Parse(typeof(MusicType), reader.ReadString());
        }
    }

    /// <summary>
    /// Common item layout plus three Int32 return_item_* values read between proc_type and scale.
    /// </summary>
    [Serializable]
    public class LoveTokenTemplate : IvtrItemTemplate
    {
        public int return_item_id_boy;
        public int return_item_id_girl;
        public int return_item_time;

        protected override void _Load(System.IO.BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                attach_file = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                boy_icon_name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                boy_model_path = reader.ReadString();
            }
            can_recharge = reader.ReadInt32();
            can_sell = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                class_name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                description = reader.ReadString();
            }
            element_type = (ItemType)(int)System.Enum.Parse(typeof(ItemType), reader.ReadString());
            equip_location = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                fileName = reader.ReadString();
            }
            gender = (Gender)(int)System.Enum.Parse(typeof(Gender), reader.ReadString());
            if (reader.ReadBoolean())
            {
                girl_icon_name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                girl_model_path = reader.ReadString();
            }
            id = reader.ReadInt32();
            is_baby_item = reader.ReadInt32();
            luxury = reader.ReadBoolean();
            if (reader.ReadBoolean())
            {
                name = reader.ReadString();
            }
            name_color = reader.ReadInt32();
            pilelimit = reader.ReadInt32();
            price = reader.ReadInt32();
            proc_type = reader.ReadInt32();
            return_item_id_boy = reader.ReadInt32();
            return_item_id_girl = reader.ReadInt32();
            return_item_time = reader.ReadInt32();
            scale = reader.ReadSingle();
            sell_coin_type = reader.ReadInt32();
            sub_category = reader.ReadInt32();
            sub_category2 = reader.ReadInt32();
            ver = reader.ReadInt32();
        }
    }

    /// <summary>
    /// Common item layout plus room ids, an action id and position, a time and an optional ui_name.
    /// action_id and action_position sort before attach_file, so this record begins with 16 bytes
    /// of fixed data (one Int32, three Singles) instead of a presence flag.
    /// </summary>
    [Serializable]
    public class MarryRoomTemplate : IvtrItemTemplate
    {
        public int waitroom_id;
        public int playroom_id;
        public string ui_name;
        public int action_id;
        public VECTOR3 action_position;
        public int time;

        protected override void _Load(System.IO.BinaryReader reader)
        {
            action_id = reader.ReadInt32();
            // C# evaluates arguments left to right, so the three Single reads fill the VECTOR3
            // constructor parameters in stream order. Splitting this into separate statements must
            // keep that order.
            action_position = new VECTOR3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
            if (reader.ReadBoolean())
            {
                attach_file = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                boy_icon_name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                boy_model_path = reader.ReadString();
            }
            can_recharge = reader.ReadInt32();
            can_sell = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                class_name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                description = reader.ReadString();
            }
            element_type = (ItemType)(int)System.Enum.Parse(typeof(ItemType), reader.ReadString());
            equip_location = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                fileName = reader.ReadString();
            }
            gender = (Gender)(int)System.Enum.Parse(typeof(Gender), reader.ReadString());
            if (reader.ReadBoolean())
            {
                girl_icon_name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                girl_model_path = reader.ReadString();
            }
            id = reader.ReadInt32();
            is_baby_item = reader.ReadInt32();
            luxury = reader.ReadBoolean();
            if (reader.ReadBoolean())
            {
                name = reader.ReadString();
            }
            name_color = reader.ReadInt32();
            pilelimit = reader.ReadInt32();
            // playroom_id sorts between pilelimit and price.
            playroom_id = reader.ReadInt32();
            price = reader.ReadInt32();
            proc_type = reader.ReadInt32();
            scale = reader.ReadSingle();
            sell_coin_type = reader.ReadInt32();
            sub_category = reader.ReadInt32();
            sub_category2 = reader.ReadInt32();
            // Here ver is not the last value. time and ui_name come before it and waitroom_id
            // after it, so this record ends with waitroom_id.
            time = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                ui_name = reader.ReadString();
            }
            ver = reader.ReadInt32();
            waitroom_id = reader.ReadInt32();
        }
    }

    /// <summary>
    /// Condition record for showing a task, a SerializableMetadata read as a nested block. The time
    /// and week settings are kept as raw strings and are not parsed here. The integer lists use a
    /// presence flag plus a count, with no per-element flag.
    /// </summary>
    [Serializable]
    public class TaskShowCond : SerializableMetadata
    {
        public int[] preTasks;
        public TaskRelation preTaskRelation;
        public int[] conflictTasks;
        public int upperLevel;
        public int lowerLevel;
        public string openTime;
        public string closeTime;
        public string openWeek;
        public string openWeekStartTime;
        public string openWeekEndTime;
        public string latestCreateTime;
        public Gender genderReq;
        public bool is_married;
        public bool isInMeetRoom;
        /// <summary>
        /// Length comes from the stream, like the other integer lists.
        /// </summary>
        public int[] faction_level_range;
        protected override void _Load(System.IO.BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                closeTime = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                // Example: 01, count 3, then three Int32 values gives a three-element array. 01
                // with count 0 gives an empty array. 00 leaves conflictTasks unassigned.
                conflictTasks = new int[reader.ReadInt32()];
                for (int i = 0; i < conflictTasks.Length; ++i)
                {
                    conflictTasks[i] = reader.ReadInt32();
                }
            }
            if (reader.ReadBoolean())
            {
                faction_level_range = new int[reader.ReadInt32()];
                for (int i = 0; i < faction_level_range.Length; ++i)
                {
                    faction_level_range[i] = reader.ReadInt32();
                }
            }
            // Required enum name with no presence flag.
            genderReq = (Gender)(int)System.Enum.Parse(typeof(Gender), reader.ReadString());
            // is_married is read before isInMeetRoom, and both are single bytes.
            is_married = reader.ReadBoolean();
            isInMeetRoom = reader.ReadBoolean();
            if (reader.ReadBoolean())
            {
                latestCreateTime = reader.ReadString();
            }
            lowerLevel = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                openTime = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                openWeek = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                openWeekEndTime = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                openWeekStartTime = reader.ReadString();
            }
            // preTaskRelation comes before preTasks in the stream, the reverse of their
            // declaration order.
            preTaskRelation = (TaskRelation)(int)System.Enum.Parse(typeof(TaskRelation), reader.ReadString());
            if (reader.ReadBoolean())
            {
                preTasks = new int[reader.ReadInt32()];
                for (int i = 0; i < preTasks.Length; ++i)
                {
                    preTasks[i] = reader.ReadInt32();
                }
            }
            // upperLevel closes the record, while lowerLevel was read much earlier, right after
            // latestCreateTime.
            upperLevel = reader.ReadInt32();
        }
    }

    /// <summary>
    /// Same encoding rules as TaskShowCond but a different field set. It has no
    /// faction_level_range, is_married or isInMeetRoom, and adds onlineTime and randProb, so the
    /// two byte layouts differ from genderReq onward.
    /// </summary>
    [Serializable]
    public class TaskAcceptCond : SerializableMetadata
    {
        public int[] preTasks;
        public TaskRelation preTaskRelation;
        public int[] conflictTasks;
        public int upperLevel;
        public int lowerLevel;
        public string openTime;
        public string closeTime;
        public string openWeek;
        public string openWeekStartTime;
        public string openWeekEndTime;
        public Gender genderReq;
        public int onlineTime;
        public string latestCreateTime;
        public int randProb;
        protected override void _Load(System.IO.BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                closeTime = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                conflictTasks = new int[reader.ReadInt32()];
                for (int i = 0; i < conflictTasks.Length; ++i)
                {
                    conflictTasks[i] = reader.ReadInt32();
                }
            }
            genderReq = (Gender)(int)System.Enum.Parse(typeof(Gender), reader.ReadString());
            if (reader.ReadBoolean())
            {
                latestCreateTime = reader.ReadString();
            }
            lowerLevel = reader.ReadInt32();
            // onlineTime sits between lowerLevel and openTime.
            onlineTime = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                openTime = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                openWeek = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                openWeekEndTime = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                openWeekStartTime = reader.ReadString();
            }
            preTaskRelation = (TaskRelation)(int)System.Enum.Parse(typeof(TaskRelation), reader.ReadString());
            if (reader.ReadBoolean())
            {
                preTasks = new int[reader.ReadInt32()];
                for (int i = 0; i < preTasks.Length; ++i)
                {
                    preTasks[i] = reader.ReadInt32();
                }
            }
            // randProb precedes upperLevel, which is again the final value.
            randProb = reader.ReadInt32();
            upperLevel = reader.ReadInt32();
        }
    }

    /// <summary>
    /// Fixed 17-byte record: Int32 expire, one-byte isItemBind, then Int32 itemColor, itemID and
    /// itemNum. It has no optional parts, so its size never varies.
    /// </summary>
    [Serializable]
    public class AwardItem : SerializableMetadata
    {
        public int itemID;
        public int itemNum;
        public int itemColor;
        public bool isItemBind;
        public int expire;
        protected override void _Load(System.IO.BinaryReader reader)
        {
            expire = reader.ReadInt32();
            isItemBind = reader.ReadBoolean();
            itemColor = reader.ReadInt32();
            itemID = reader.ReadInt32();
            itemNum = reader.ReadInt32();
        }
    }
}
