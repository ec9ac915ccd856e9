/*
 * Defines eight Config tables, holding mostly strings and integers, each with a _Load override
 * that rebuilds it from a BinaryReader. Every string or array is preceded by a one-byte presence
 * flag, while Int32 and bool scalars are read bare. Fields are taken in ordinal name order, so the
 * stream must follow that exact sequence. Arrays of strings, nested objects and jagged rows carry
 * a second flag per element, so a slot can stay null; Int32 elements have no flag. Nested
 * Infomation, Stage and Award entries are built through SerializeObjectFactory.Create and fill
 * themselves through Load on the same reader.
 */
using System;
using System.IO;
using Metadata;

namespace Metadata
{
    #region Config 表
    /// <summary>
    /// ActivityString holds the inherited name and three optional strings, and each absent one
    /// stays at its null initializer.
    /// </summary>
    [Serializable]
    public class ActivityString : Config
    {
        public string short_closed_hint = null;
        public string short_get_award_hint = null;
        public string short_gotten_award_hint = null;

        /// <summary>
        /// The inherited name is read first because it sorts before the short_ fields. The three
        /// short_ strings then follow in the order closed, get, gotten.
        /// </summary>
        protected override void _Load(BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }

            if (reader.ReadBoolean())
            {
                this.short_closed_hint = reader.ReadString();
            }

            if (reader.ReadBoolean())
            {
                this.short_get_award_hint = reader.ReadString();
            }

            if (reader.ReadBoolean())
            {
                this.short_gotten_award_hint = reader.ReadString();
            }

        }

    }
    #endregion
    #region Config 表
    /// <summary>
    /// Holds a bare default duration and a list of Infomation entries whose dates are kept as
    /// strings, so no date parsing happens during load.
    /// </summary>
    [Serializable]
    public class FakeActivityConfig : Config
    {
        #region Infomation 子类
        /// <summary>
        /// Infomation reads its three date strings, each behind its own flag, before the bare id. A
        /// missing date costs one flag byte and stays null, while id always takes four bytes.
        /// </summary>
        [Serializable]
        public class Infomation : SerializableMetadata
        {
            public System.Int32 id;
            public string date_show = null;
            public string date_begin = null;
            public string date_end = null;

            protected override void _Load(BinaryReader reader)
            {
                if (reader.ReadBoolean())
                {
                    this.date_begin = reader.ReadString();
                }

                if (reader.ReadBoolean())
                {
                    this.date_end = reader.ReadString();
                }

                if (reader.ReadBoolean())
                {
                    this.date_show = reader.ReadString();
                }

                // id is read last even though it is declared first, because it sorts after the
                // date_ names. Moving this read would misalign every following array element.
                this.id = reader.ReadInt32();
            }

        }
        #endregion

        /// <summary>
        /// A slot in fake_activities is null when its per-element flag is false, so code walking
        /// the array sees null entries there.
        /// </summary>
        public Infomation[] fake_activities;
        public System.Int32 default_activity_duration;

        protected override void _Load(BinaryReader reader)
        {
            // Example: 1E 00 00 00 gives a duration of 30. Then 01, 02 00 00 00 opens a two-slot
            // array, a following 00 leaves slot 0 null, and 01 plus a factory string and
            // Infomation bytes fills slot 1.
            this.default_activity_duration = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                this.fake_activities = new Infomation[reader.ReadInt32()];
                for(int i = 0; i < this.fake_activities.Length; i++)
                {
                    // This inner flag sets these arrays apart from the ActionConfig object lists,
                    // where every element is present.
                    if (reader.ReadBoolean())
                    {
                        this.fake_activities[i] = (Infomation)SerializeObjectFactory.Create(reader.ReadString());
                        this.fake_activities[i].Load(reader);
                    }
                }
            }

            if (reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }

        }

    }
    #endregion
    #region Config 表
    /// <summary>
    /// Holds award and stage lists, two optional hint strings and an opened switch, in addition to
    /// the inherited name.
    /// </summary>
    [Serializable]
    public class OnlineActivityAwardConfig : Config
    {
        #region Stage 子类
        /// <summary>
        /// Stage declares its own name field and reads it after the bare client_id. A Stage whose
        /// name flag is zero keeps name null.
        /// </summary>
        [Serializable]
        public class Stage : SerializableMetadata
        {
            public System.Int32 client_id;
            public string name = null;
            protected override void _Load(BinaryReader reader)
            {
                this.client_id = reader.ReadInt32();
                if (reader.ReadBoolean())
                {
                    this.name = reader.ReadString();
                }

            }

        }
        #endregion
        #region Award 子类
        /// <summary>
        /// Award has no flags at all and always takes exactly twelve bytes: itemid, itemnum, then
        /// needactionnum, in that order rather than declaration order.
        /// </summary>
        [Serializable]
        public class Award : SerializableMetadata
        {
            public System.Int32 needactionnum;
            public System.Int32 itemid;
            public System.Int32 itemnum;
            protected override void _Load(BinaryReader reader)
            {
                this.itemid = reader.ReadInt32();
                this.itemnum = reader.ReadInt32();
                this.needactionnum = reader.ReadInt32();
            }

        }
        #endregion

        public Stage[] stages;
        public Award[] awards;
        public string left_time = null;
        public string hintReward = null;
        /// <summary>
        /// opened starts as true, but _Load always overwrites it with a bare ReadBoolean. The
        /// initializer only matters for an instance that is never loaded.
        /// </summary>
        public bool opened = true;

        protected override void _Load(BinaryReader reader)
        {
            // awards is read first and stages last, and both use a per-element flag, so either can
            // contain null slots.
            if (reader.ReadBoolean())
            {
                this.awards = new Award[reader.ReadInt32()];
                for(int i = 0; i < this.awards.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.awards[i] = (Award)SerializeObjectFactory.Create(reader.ReadString());
                        this.awards[i].Load(reader);
                    }
                }
            }

            if (reader.ReadBoolean())
            {
                this.hintReward = reader.ReadString();
            }

            if (reader.ReadBoolean())
            {
                this.left_time = reader.ReadString();
            }

            if (reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }

            // This ReadBoolean is the value itself, not a presence flag, and any nonzero byte
            // gives true. It sits between name and stages in the stream.
            this.opened = reader.ReadBoolean();
            // Each present Stage consumes a client_id, a flag and an optional name before the next
            // slot flag is read.
            if (reader.ReadBoolean())
            {
                this.stages = new Stage[reader.ReadInt32()];
                for(int i = 0; i < this.stages.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.stages[i] = (Stage)SerializeObjectFactory.Create(reader.ReadString());
                        this.stages[i].Load(reader);
                    }
                }
            }

        }

    }
    #endregion
    #region Config 表
    /// <summary>
    /// Holds four jagged Int32 tables, male and female awards and counts. No check ties the shape
    /// of an awards table to its counts table, so their row counts and lengths can differ.
    /// </summary>
    [Serializable]
    public class ContinuousLoginAwards : Config
    {
        public System.Int32[][] awards_male;
        public System.Int32[][] counts_male;
        public System.Int32[][] awards_female;
        public System.Int32[][] counts_female;

        /// <summary>
        /// Within each pair the female table is read before the male one: awards_female,
        /// awards_male, counts_female, counts_male, then name.
        /// </summary>
        protected override void _Load(BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                this.awards_female = new System.Int32[reader.ReadInt32()][];
                for(int i = 0; i < this.awards_female.Length; i++)
                {
                    // Each row has its own flag, so a row can be null while the outer array
                    // exists. Example: 01, 02 00 00 00, 01, 01 00 00 00, 07 00 00 00, 00 gives
                    // awards_female = {{7}, null}.
                    if (reader.ReadBoolean())
                    {
                        this.awards_female[i] = new System.Int32[reader.ReadInt32()];
                        for(int j = 0; j < this.awards_female[i].Length; j++)
                        {
                            this.awards_female[i][j] = reader.ReadInt32();
                        }
                    }
                }
            }

            if (reader.ReadBoolean())
            {
                this.awards_male = new System.Int32[reader.ReadInt32()][];
                for(int i = 0; i < this.awards_male.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.awards_male[i] = new System.Int32[reader.ReadInt32()];
                        for(int j = 0; j < this.awards_male[i].Length; j++)
                        {
                            this.awards_male[i][j] = reader.ReadInt32();
                        }
                    }
                }
            }

            if (reader.ReadBoolean())
            {
                this.counts_female = new System.Int32[reader.ReadInt32()][];
                for(int i = 0; i < this.counts_female.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.counts_female[i] = new System.Int32[reader.ReadInt32()];
                        for(int j = 0; j < this.counts_female[i].Length; j++)
                        {
                            this.counts_female[i][j] = reader.ReadInt32();
                        }
                    }
                }
            }

            if (reader.ReadBoolean())
            {
                this.counts_male = new System.Int32[reader.ReadInt32()][];
                for(int i = 0; i < this.counts_male.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.counts_male[i] = new System.Int32[reader.ReadInt32()];
                        for(int j = 0; j < this.counts_male[i].Length; j++)
                        {
                            this.counts_male[i][j] = reader.ReadInt32();
                        }
                    }
                }
            }

            if (reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }

        }

    }
    #endregion
    #region Config 表
    /// <summary>
    /// Holds five optional message strings plus the inherited name, each read as a flag followed by
    /// a string.
    /// </summary>
    [Serializable]
    internal class AddictionConfig : Config
    {
        public string warningTime = null;
        public string warningUnRegister = null;
        public string warning1 = null;
        public string warning2 = null;
        public string warning3 = null;

        /// <summary>
        /// The read order is name, warning1, warning2, warning3, warningTime, warningUnRegister.
        /// Digits sort before letters in ordinal comparison, which is why warningTime follows
        /// warning3.
        /// </summary>
        protected override void _Load(BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }

            if (reader.ReadBoolean())
            {
                this.warning1 = reader.ReadString();
            }

            if (reader.ReadBoolean())
            {
                this.warning2 = reader.ReadString();
            }

            if (reader.ReadBoolean())
            {
                this.warning3 = reader.ReadString();
            }

            if (reader.ReadBoolean())
            {
                this.warningTime = reader.ReadString();
            }

            if (reader.ReadBoolean())
            {
                this.warningUnRegister = reader.ReadString();
            }

        }

    }
    #endregion
    #region Config 表
    /// <summary>
    /// Holds fourteen optional message strings plus the inherited name, all flag-then-string.
    /// </summary>
    [Serializable]
    internal class NonDanceActionMsgConfig : Config
    {
        public string error_invalid_command = null;
        public string error_no_player_in_room = null;
        public string error_stop_other_action = null;
        public string error_downloading = null;
        public string error_wrong_gender = null;
        public string error_no_selected_player = null;
        public string error_obstacle = null;
        public string error_in_mall = null;
        public string cant_open_personalInfo_hint = null;
        public string cant_open_rank_hint = null;
        public string cant_open_social_hint = null;
        public string msg_invite1 = null;
        public string msg_invite2 = null;
        public string in_interactive_instant_action_hint = null;

        /// <summary>
        /// Reads fifteen flagged strings in ordinal name order, so the cant_open hints come first
        /// and name comes last. error_in_mall precedes error_invalid_command because underscore
        /// sorts before the letter v.
        /// </summary>
        protected override void _Load(BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                this.cant_open_personalInfo_hint = reader.ReadString();
            }

            if (reader.ReadBoolean())
            {
                this.cant_open_rank_hint = reader.ReadString();
            }

            if (reader.ReadBoolean())
            {
                this.cant_open_social_hint = reader.ReadString();
            }

            if (reader.ReadBoolean())
            {
                this.error_downloading = reader.ReadString();
            }

            if (reader.ReadBoolean())
            {
                this.error_in_mall = reader.ReadString();
            }

            if (reader.ReadBoolean())
            {
                this.error_invalid_command = reader.ReadString();
            }

            if (reader.ReadBoolean())
            {
                this.error_no_player_in_room = reader.ReadString();
            }

            if (reader.ReadBoolean())
            {
                this.error_no_selected_player = reader.ReadString();
            }

            if (reader.ReadBoolean())
            {
                this.error_obstacle = reader.ReadString();
            }

            if (reader.ReadBoolean())
            {
                this.error_stop_other_action = reader.ReadString();
            }

            if (reader.ReadBoolean())
            {
                this.error_wrong_gender = reader.ReadString();
            }

            if (reader.ReadBoolean())
            {
                this.in_interactive_instant_action_hint = reader.ReadString();
            }

            if (reader.ReadBoolean())
            {
                this.msg_invite1 = reader.ReadString();
            }

            if (reader.ReadBoolean())
            {
                this.msg_invite2 = reader.ReadString();
            }

            if (reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }

        }

    }
    #endregion
    #region Config 表
    /// <summary>
    /// Mixes optional strings, flagged string and Int32 arrays, and eight bare Int32 values whose
    /// names start with energy, buffcar or max.
    /// </summary>
    [Serializable]
    public class StarCraftConfig : Config
    {
        public string success = null;
        public string fail = null;
        public string obtain_not_draw_award_hint = null;
        public string award_not_draw_hint = null;
        /// <summary>
        /// String arrays here have a flag for each element. The Int32 arrays badge_weight and
        /// decimal_place_config store bare values right after their count.
        /// </summary>
        public System.String[] data_names;
        public System.String[] data_filter_format;
        public System.String[] condition_format;
        public System.String[] badge_name;
        public System.Int32[] decimal_place_config;
        public string link_word = null;
        public string energy_refill_hint = null;
        public string buff_refill_hint = null;
        public string starcraft_name_format = null;
        public string star_name_format = null;
        public string award_hint = null;
        public string star_reward_shop_hint = null;
        public string buff_cost_hint = null;
        public string arena_unlock = null;
        public string arena_switch_hint = null;
        public string arena_star_lock_hint = null;
        public string arena_update_time_hint = null;
        public string buff_update_time_hint = null;
        public string help = null;
        public System.Int32[] badge_weight;
        public System.Int32 max_energy;
        public System.Int32 energy_increase_time;
        public System.Int32 energy_items;
        public System.Int32 energy_increment_per_item;
        public System.Int32 max_buffcar;
        public System.Int32 buffcar_increase_time;
        public System.Int32 buffcar_items;
        public System.Int32 buffcar_increment_per_item;

        /// <summary>
        /// The eight bare Int32 values are read in three clusters, wherever their names fall in the
        /// sort. The three buffcar values come after buff_update_time_hint, the three energy values
        /// after decimal_place_config, and max_buffcar then max_energy after link_word. Placing any
        /// of them in the wrong cluster would shift every later read by four bytes.
        /// </summary>
        protected override void _Load(BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                this.arena_star_lock_hint = reader.ReadString();
            }

            if (reader.ReadBoolean())
            {
                this.arena_switch_hint = reader.ReadString();
            }

            if (reader.ReadBoolean())
            {
                this.arena_unlock = reader.ReadString();
            }

            if (reader.ReadBoolean())
            {
                this.arena_update_time_hint = reader.ReadString();
            }

            if (reader.ReadBoolean())
            {
                this.award_hint = reader.ReadString();
            }

            if (reader.ReadBoolean())
            {
                this.award_not_draw_hint = reader.ReadString();
            }

            if (reader.ReadBoolean())
            {
                this.badge_name = new System.String[reader.ReadInt32()];
                for(int i = 0; i < this.badge_name.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.badge_name[i] = reader.ReadString();
                    }
                }
            }

            // badge_weight and badge_name are separate arrays, and _Load does not require them to
            // have the same length.
            if (reader.ReadBoolean())
            {
                this.badge_weight = new System.Int32[reader.ReadInt32()];
                for(int i = 0; i < this.badge_weight.Length; i++)
                {
                    this.badge_weight[i] = reader.ReadInt32();
                }
            }

            if (reader.ReadBoolean())
            {
                this.buff_cost_hint = reader.ReadString();
            }

            if (reader.ReadBoolean())
            {
                this.buff_refill_hint = reader.ReadString();
            }

            if (reader.ReadBoolean())
            {
                this.buff_update_time_hint = reader.ReadString();
            }

            // These three come bare in ordinal order, increase before increment before items;
            // buff_ fields precede them because underscore sorts before c.
            this.buffcar_increase_time = reader.ReadInt32();
            this.buffcar_increment_per_item = reader.ReadInt32();
            this.buffcar_items = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                this.condition_format = new System.String[reader.ReadInt32()];
                for(int i = 0; i < this.condition_format.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.condition_format[i] = reader.ReadString();
                    }
                }
            }

            if (reader.ReadBoolean())
            {
                this.data_filter_format = new System.String[reader.ReadInt32()];
                for(int i = 0; i < this.data_filter_format.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.data_filter_format[i] = reader.ReadString();
                    }
                }
            }

            if (reader.ReadBoolean())
            {
                this.data_names = new System.String[reader.ReadInt32()];
                for(int i = 0; i < this.data_names.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.data_names[i] = reader.ReadString();
                    }
                }
            }

            if (reader.ReadBoolean())
            {
                this.decimal_place_config = new System.Int32[reader.ReadInt32()];
                for(int i = 0; i < this.decimal_place_config.Length; i++)
                {
                    this.decimal_place_config[i] = reader.ReadInt32();
                }
            }

            this.energy_increase_time = reader.ReadInt32();
            this.energy_increment_per_item = reader.ReadInt32();
            this.energy_items = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                this.energy_refill_hint = reader.ReadString();
            }

            if (reader.ReadBoolean())
            {
                this.fail = reader.ReadString();
            }

            if (reader.ReadBoolean())
            {
                this.help = reader.ReadString();
            }

            if (reader.ReadBoolean())
            {
                this.link_word = reader.ReadString();
            }

            // max_buffcar precedes max_energy. Both are bare reads with no flag, so a short stream
            // fails here with EndOfStreamException.
            this.max_buffcar = reader.ReadInt32();
            this.max_energy = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }

            if (reader.ReadBoolean())
            {
                this.obtain_not_draw_award_hint = reader.ReadString();
            }

            if (reader.ReadBoolean())
            {
                this.star_name_format = reader.ReadString();
            }

            if (reader.ReadBoolean())
            {
                this.star_reward_shop_hint = reader.ReadString();
            }

            if (reader.ReadBoolean())
            {
                this.starcraft_name_format = reader.ReadString();
            }

            // success sorts last, so it is the final read of this table.
            if (reader.ReadBoolean())
            {
                this.success = reader.ReadString();
            }

        }

    }
    #endregion
    #region Config 表
    /// <summary>
    /// Holds two string lists, one per gender, with each element behind its own flag, plus the
    /// inherited name.
    /// </summary>
    [Serializable]
    public class CharacterBonePathConfig : Config
    {
        public System.String[] maleBonePaths;
        public System.String[] femaleBonePaths;

        protected override void _Load(BinaryReader reader)
        {
            // femaleBonePaths is read before maleBonePaths. A null entry inside either array means
            // that element's flag byte was zero.
            if (reader.ReadBoolean())
            {
                this.femaleBonePaths = new System.String[reader.ReadInt32()];
                for(int i = 0; i < this.femaleBonePaths.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.femaleBonePaths[i] = reader.ReadString();
                    }
                }
            }

            if (reader.ReadBoolean())
            {
                this.maleBonePaths = new System.String[reader.ReadInt32()];
                for(int i = 0; i < this.maleBonePaths.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.maleBonePaths[i] = reader.ReadString();
                    }
                }
            }

            if (reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }

        }

    }
    #endregion
}
