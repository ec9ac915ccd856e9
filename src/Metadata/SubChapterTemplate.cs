/*
 * Describes one playable sub-chapter: mode, music, scene, energy cost, unlock rules, rewards,
 * grades and an optional NPC welcome talk, all read from a binary stream. Each class's _Load reads
 * its fields in alphabetical name order, with a presence flag before every string, array and
 * nested object. Nested Grade, ChapterGradeCondition and NPCTalkConfig objects are created from
 * type names through the object factory and then read their own bytes from the current position,
 * so the writer has to emit exactly the same sequence.
 */
using System.IO;

namespace Metadata
{
    [System.Serializable]
    public class SubChapterTemplate : SerializableMetadata
    {
        /// <summary>
        /// 主场景Npc对话配置
        /// </summary>
        [System.Serializable]
        public class NPCTalkConfig : SerializableMetadata
        {
            /// <summary>
            /// 男
            /// </summary>
            public string[] words_boy;

            /// <summary>
            /// 女
            /// </summary>
            public string[] words_girl;

            /// <summary>
            /// NPC动画
            /// </summary>
            public string[] npc_sprite;
            
            /// <summary>
            /// The three string arrays are read in alphabetical order (npc_sprite, words_boy,
            /// words_girl), not in declaration order. Each array and each element has its own
            /// presence flag.
            /// </summary>
            protected override void _Load(BinaryReader reader)
            {
                if (reader.ReadBoolean() == true) {
                    var __array_4 = new string[reader.ReadInt32()];
                    for (int __idx_4 = 0; __idx_4 < __array_4.Length; ++__idx_4) {
                        // A false element flag leaves that entry null. For example, true, count 2,
                        // false, true and then one string give a two-element array with null at
                        // index 0.
                        if (reader.ReadBoolean() == true) {
                            __array_4[__idx_4] = reader.ReadString();
                        }
                    }
                    npc_sprite = __array_4;
                }
                if (reader.ReadBoolean() == true) {
                    var __array_5 = new string[reader.ReadInt32()];
                    for (int __idx_5 = 0; __idx_5 < __array_5.Length; ++__idx_5) {
                        if (reader.ReadBoolean() == true) {
                            __array_5[__idx_5] = reader.ReadString();
                        }
                    }
                    words_boy = __array_5;
                }
                if (reader.ReadBoolean() == true) {
                    var __array_6 = new string[reader.ReadInt32()];
                    for (int __idx_6 = 0; __idx_6 < __array_6.Length; ++__idx_6) {
                        if (reader.ReadBoolean() == true) {
                            __array_6[__idx_6] = reader.ReadString();
                        }
                    }
                    words_girl = __array_6;
                }
            }
        }

        /// <summary>
        /// 徽章类型
        /// </summary>        
        [System.Serializable]
        public enum BadgeType
        {
            /// <summary>
            /// Badge types are stored by name, so reordering these members does not change what
            /// _Load reads, but renaming one does.
            /// </summary>
            Normal,
            Elite,
            None
        }
        /// <summary>
        /// 关卡类型,Boss关和普通关
        /// </summary>
        [System.Serializable]
        public enum Type
        { 
            Normal,
            Boss
        }


        /// <summary>
        /// A grade pairs the badges it grants with its chapter conditions; both lists are optional
        /// and loaded independently of each other.
        /// </summary>
        [System.Serializable]
        public class Grade : SerializableMetadata
        {
            /// <summary>
            /// 该评级下面能够拿到的徽章
            /// </summary>
            public BadgeType[] badges;

            /// <summary>
            /// 评级条件
            /// </summary>
            public ChapterGradeCondition[] conditions;
           
            /// <summary>
            /// 加载显示数据
            /// </summary>
            /// <param name="reader"></param>
            protected override void _Load(BinaryReader reader)
            {
                if (reader.ReadBoolean() == true) {
                    // Badge slots have no per-element flag, since enum values cannot be null: the
                    // count is followed by that many name strings.
                    var __array_3 = new BadgeType[reader.ReadInt32()];
                    for (int __idx_3 = 0; __idx_3 < __array_3.Length; ++__idx_3) {
                        __array_3[__idx_3] = (BadgeType)System.Enum.Parse(typeof (BadgeType), reader.ReadString());
                    }
                    badges = __array_3;
                }
                if (reader.ReadBoolean() == true) {
                    var __array_4 = new ChapterGradeCondition[reader.ReadInt32()];
                    for (int __idx_4 = 0; __idx_4 < __array_4.Length; ++__idx_4) {
                        if (reader.ReadBoolean() == true) {
                            // Each condition is created from its type name and must come out as a
                            // ChapterGradeCondition, or the cast throws.
                            __array_4[__idx_4] = (ChapterGradeCondition)SerializeObjectFactory.Create(reader.ReadString());
                            __array_4[__idx_4].Load(reader);
                        }
                    }
                    conditions = __array_4;
                }
            }
        }

        public GameMode game_mode;

        public int id;
        public string name;


        /// <summary>
        /// 该子关的评级
        /// </summary>
        public Grade[] grades;

        /// <summary>
        /// 该关卡是Boss关还是普通关
        /// </summary>
        public Type type;
        
        public int hallType;

        /// <summary>
        /// 是否允许多人互动模式
        /// </summary>
        public bool allow_multiplayer = false;
        
        /// <summary>
        /// 歌曲Id
        /// </summary>        
        public int musicId;

        public int dance_scene;

        /// <summary>
        /// 消耗能量
        /// </summary>
        public int energyNeeded;

        /// <summary>
        /// 开启该节依赖上一个章节多少
        /// </summary>
        public int subchapter_open_after;

        /// <summary>
        /// 解锁该子章节关卡的条件
        /// </summary>
        public string unlock_condition;

        /// <summary>
        /// As in the star template, the three award arrays are loaded independently with their own
        /// lengths, and _Load does not check that they match.
        /// </summary>
        public int[] award_items;

        public int[] award_count;

        public int[] award_life;

        /// <summary>
        /// 开启当前子关卡 玩家 所需的 最小的等级
        /// </summary>
        public int open_lowest_level;
        /// <summary>
        /// bindcash：绑定星币：出场的时候赠送
        /// </summary>
        public int award_bindcash;

        /// <summary>
        /// money：星币：跳舞完赠送的
        /// </summary>
        public int award_money;

        /// <summary>
        /// exp：经验：舞房结算的时候显示经验值
        /// </summary>
        public int award_exp;

        /// <summary>
        /// Npc对话配置
        /// </summary>
        public NPCTalkConfig welcome_talk;
        /// <summary>
        /// Only the fixed-size fields (booleans, integers, enum names) are read unconditionally.
        /// Everything that can be null sits behind a flag, so a missing optional string costs a
        /// single false byte.
        /// </summary>
        protected override void _Load(BinaryReader reader)
        {
            // The false initializer of allow_multiplayer is replaced here on every load.
            allow_multiplayer = reader.ReadBoolean();
            award_bindcash = reader.ReadInt32();
            if (reader.ReadBoolean() == true) {
                var __array_4 = new int[reader.ReadInt32()];
                for (int __idx_4 = 0; __idx_4 < __array_4.Length; ++__idx_4) {
                    __array_4[__idx_4] = reader.ReadInt32();
                }
                award_count = __array_4;
            }
            award_exp = reader.ReadInt32();
            if (reader.ReadBoolean() == true) {
                var __array_5 = new int[reader.ReadInt32()];
                for (int __idx_5 = 0; __idx_5 < __array_5.Length; ++__idx_5) {
                    __array_5[__idx_5] = reader.ReadInt32();
                }
                award_items = __array_5;
            }
            if (reader.ReadBoolean() == true) {
                var __array_6 = new int[reader.ReadInt32()];
                for (int __idx_6 = 0; __idx_6 < __array_6.Length; ++__idx_6) {
                    __array_6[__idx_6] = reader.ReadInt32();
                }
                award_life = __array_6;
            }
            award_money = reader.ReadInt32();
            dance_scene = reader.ReadInt32();
            energyNeeded = reader.ReadInt32();
            // GameMode is parsed from its member name. An unknown name makes Enum.Parse throw and
            // aborts the load midway, leaving the fields read so far already set.
            game_mode = (GameMode)System.Enum.Parse(typeof (GameMode), reader.ReadString());
            if (reader.ReadBoolean() == true) {
                var __array_7 = new Grade[reader.ReadInt32()];
                for (int __idx_7 = 0; __idx_7 < __array_7.Length; ++__idx_7) {
                    if (reader.ReadBoolean() == true) {
                        // Each grade slot holds a type name followed by that grade's bytes, which
                        // in turn contain its badge and condition arrays.
                        __array_7[__idx_7] = (Grade)SerializeObjectFactory.Create(reader.ReadString());
                        __array_7[__idx_7].Load(reader);
                    }
                }
                grades = __array_7;
            }
            hallType = reader.ReadInt32();
            id = reader.ReadInt32();
            musicId = reader.ReadInt32();
            if (reader.ReadBoolean() == true) {
                name = reader.ReadString();
            }
            // open_lowest_level and subchapter_open_after are read between name and type because
            // of alphabetical order; moving either read would shift every later value.
            open_lowest_level = reader.ReadInt32();
            subchapter_open_after = reader.ReadInt32();
            type = (Type)System.Enum.Parse(typeof (Type), reader.ReadString());
            if (reader.ReadBoolean() == true) {
                unlock_condition = reader.ReadString();
            }
            if (reader.ReadBoolean() == true) {
                // The welcome talk is optional. When its flag is false, welcome_talk stays null,
                // so callers have to handle a sub-chapter without NPC dialogue.
                welcome_talk = (NPCTalkConfig)SerializeObjectFactory.Create(reader.ReadString());
                welcome_talk.Load(reader);
            }
        }
    }
}
