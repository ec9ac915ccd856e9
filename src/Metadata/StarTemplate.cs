/*
 * Describes a single star stage: mode, music, scene, energy cost, rewards and a list of grades,
 * where each grade holds the arena conditions a run is measured against. _Load reads every field
 * in alphabetical name order from a binary stream. Each Grade and ArenaGradeCondition is created
 * from its type name and then loads itself from the same stream, so the bytes for one star hold
 * its whole grade tree.
 */
using System.IO;

namespace Metadata
{
    [System.Serializable]
    public class StarTemplate : SerializableMetadata
    {
        /// <summary>
        /// A grade is only a list of conditions. Slots whose presence flag is false stay null, and
        /// a false flag for the whole list leaves conditions null.
        /// </summary>
        [System.Serializable]
        public class Grade : SerializableMetadata
        {
            //在场号跳舞的条件
            public ArenaGradeCondition[] conditions;

            protected override void _Load(BinaryReader reader)
            {
                if (reader.ReadBoolean() == true) {
                    var __array_1 = new ArenaGradeCondition[reader.ReadInt32()];
                    for (int __idx_1 = 0; __idx_1 < __array_1.Length; ++__idx_1) {
                        if (reader.ReadBoolean() == true) {
                            // The factory builds the condition from the stored type name; the cast
                            // throws if that name produces some other type.
                            __array_1[__idx_1] = (ArenaGradeCondition)SerializeObjectFactory.Create(reader.ReadString());
                            __array_1[__idx_1].Load(reader);
                        }
                    }
                    conditions = __array_1;
                }
            }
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

        public int id;
        public GameMode game_mode;
        public string name;

        /// <summary>
        /// 该关卡是Boss关还是普通关
        /// </summary>
        public Type type;

        public int hallType;

        /// <summary>
        /// 是否允许多人互动模式
        /// </summary>
        public bool allow_multiplayer = false;
        
        public int musicId;
        public int fullpoint;
        /// <summary>
        /// updatetime is kept as the raw stored string; _Load does no parsing of it.
        /// </summary>
        public string updatetime;
        public bool opened;

        public int dance_scene;

        /// <summary>
        /// 消耗能量
        /// </summary>
        public int energyNeeded;

        /// <summary>
        /// award_items, award_count and award_life are three separate arrays, each with its own
        /// presence flag and length. Nothing in _Load checks that their lengths agree.
        /// </summary>
        public int[] award_items;

        public int[] award_count;

        public int[] award_life;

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
        /// 该子关的评级
        /// </summary>
        public Grade[] grades;

        protected override void _Load(BinaryReader reader)
        {
            allow_multiplayer = reader.ReadBoolean();
            award_bindcash = reader.ReadInt32();
            if (reader.ReadBoolean() == true) {
                // Int arrays have no per-element flag: the count is followed by exactly that many
                // 32-bit integers, so a count of 2 consumes 8 bytes after it.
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
            fullpoint = reader.ReadInt32();
            // Enums are stored as member names and parsed with Enum.Parse, which throws on an
            // unknown name. Renaming a member of GameMode or Type therefore invalidates stored
            // data.
            game_mode = (GameMode)System.Enum.Parse(typeof (GameMode), reader.ReadString());
            if (reader.ReadBoolean() == true) {
                var __array_7 = new Grade[reader.ReadInt32()];
                for (int __idx_7 = 0; __idx_7 < __array_7.Length; ++__idx_7) {
                    if (reader.ReadBoolean() == true) {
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
            opened = reader.ReadBoolean();
            type = (Type)System.Enum.Parse(typeof (Type), reader.ReadString());
            if (reader.ReadBoolean() == true) {
                updatetime = reader.ReadString();
            }
        }
    }
}
