/*
 * Defines a tutorial: music, scene, game mode, NPC name and gender, idle actions, audio paths and
 * a sequence of sections. Each section holds the lines spoken, a hint box, timing and display
 * switches. TutorialTemplate._Load reads its fields and the inherited id and name in alphabetical
 * order, then builds each TutorialSection from its stored type name, and each section reads its
 * own fields the same way. Optional strings and arrays come after presence flags, while numbers,
 * booleans and enum names are always present.
 */
using System.IO;

namespace Metadata
{
    [System.Serializable]
    public class TutorialSection : SerializableMetadata
    {
        /// <summary>
        /// 否认句子。这些句子由主角角色说出
        /// </summary>
        public string[] welcome_words;

        /// <summary>
        /// 肯定句子。这些句子由NPC角色说出
        /// </summary>
        public string[] npc_words;

        /// <summary>
        /// 提示框标题
        /// </summary>
        public string hint_title;

        /// <summary>
        /// 提示框提示句子
        /// </summary>
        public string hint_content;

        /// <summary>
        /// These four switches are plain booleans, read in alphabetical order rather than
        /// declaration order: pause_dance and retain_previous_layout, then, after the beat
        /// position, show_operation_hint and show_pose_hint.
        /// </summary>
        public bool pause_dance;
        public bool show_pose_hint;
        public bool show_operation_hint;
        public bool retain_previous_layout;

        /// <summary>
        /// 当前片段的持续时间(秒)
        /// </summary>
        public float duration;

        /// <summary>
        /// 该段在歌曲中对应的开始拍子
        /// </summary>
        public int section_start_beatpos;

        protected override void _Load(BinaryReader reader)
        {
            // duration is a 32-bit float with no presence flag, read first because it comes first
            // alphabetically.
            duration = reader.ReadSingle();
            if (reader.ReadBoolean() == true) {
                hint_content = reader.ReadString();
            }
            if (reader.ReadBoolean() == true) {
                hint_title = reader.ReadString();
            }
            if (reader.ReadBoolean() == true) {
                var __array_4 = new string[reader.ReadInt32()];
                for (int __idx_4 = 0; __idx_4 < __array_4.Length; ++__idx_4) {
                    // Each line has its own flag, so a skipped line is left null inside npc_words
                    // instead of shortening the array.
                    if (reader.ReadBoolean() == true) {
                        __array_4[__idx_4] = reader.ReadString();
                    }
                }
                npc_words = __array_4;
            }
            pause_dance = reader.ReadBoolean();
            retain_previous_layout = reader.ReadBoolean();
            // The beat position is read between the layout flag and the hint switches, matching
            // alphabetical order; reading it elsewhere would misalign every field that follows.
            section_start_beatpos = reader.ReadInt32();
            show_operation_hint = reader.ReadBoolean();
            show_pose_hint = reader.ReadBoolean();
            if (reader.ReadBoolean() == true) {
                var __array_5 = new string[reader.ReadInt32()];
                for (int __idx_5 = 0; __idx_5 < __array_5.Length; ++__idx_5) {
                    if (reader.ReadBoolean() == true) {
                        __array_5[__idx_5] = reader.ReadString();
                    }
                }
                welcome_words = __array_5;
            }
        }
    }

    /// <summary>
    /// Declared without an access modifier, so this type is internal to its assembly, unlike the
    /// public TutorialSection.
    /// </summary>
    [System.Serializable]
    class TutorialTemplate : Template
    {
        public int musicId;
        public int sceneId;
        public GameMode gameMode;

        /// <summary>
        /// 教学示范的NPC的名称
        /// </summary>
        public string npcName;

        /// <summary>
        /// 性别
        /// </summary>
        public Gender npcGender;
        
        /// <summary>
        /// 男性待机动作
        /// </summary>
        public string maleLeisureAction;

        /// <summary>
        /// 女性待机动作
        /// </summary>
        public string femaleLeisureAction;

        public string backMusicPath;
        public string danceMusicPath;
        public int leisureBeatLength;
        public string interruptConfirm;
        public TutorialSection[] sections;

        protected override void _Load(BinaryReader reader)
        {
            if (reader.ReadBoolean() == true) {
                backMusicPath = reader.ReadString();
            }
            if (reader.ReadBoolean() == true) {
                danceMusicPath = reader.ReadString();
            }
            if (reader.ReadBoolean() == true) {
                femaleLeisureAction = reader.ReadString();
            }
            // gameMode is read right after femaleLeisureAction, between two strings. It is parsed
            // from its member name and throws on an unknown one.
            gameMode = (GameMode)System.Enum.Parse(typeof (GameMode), reader.ReadString());
            id = reader.ReadInt32();
            if (reader.ReadBoolean() == true) {
                interruptConfirm = reader.ReadString();
            }
            leisureBeatLength = reader.ReadInt32();
            if (reader.ReadBoolean() == true) {
                maleLeisureAction = reader.ReadString();
            }
            musicId = reader.ReadInt32();
            if (reader.ReadBoolean() == true) {
                name = reader.ReadString();
            }
            // npcGender is stored as a Gender member name and is always expected; no flag marks a
            // missing gender.
            npcGender = (Gender)System.Enum.Parse(typeof (Gender), reader.ReadString());
            if (reader.ReadBoolean() == true) {
                npcName = reader.ReadString();
            }
            sceneId = reader.ReadInt32();
            if (reader.ReadBoolean() == true) {
                var __array_13 = new TutorialSection[reader.ReadInt32()];
                for (int __idx_13 = 0; __idx_13 < __array_13.Length; ++__idx_13) {
                    if (reader.ReadBoolean() == true) {
                        __array_13[__idx_13] = (TutorialSection)SerializeObjectFactory.Create(reader.ReadString());
                        __array_13[__idx_13].Load(reader);
                    }
                }
                sections = __array_13;
            }
        }
    }
}
