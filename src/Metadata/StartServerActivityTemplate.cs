/*
 * Staged activity template: each StartServerActivityStage has a name plus an elite award and a
 * normal award, and the template holds an array of stages. The template loader repeats every base
 * read in the same order and then appends the stage array, each slot being a flag, a factory type
 * name and the stage body.
 */
using System;

namespace Metadata
{
    /// <summary>
    /// One stage, read as elite award, normal award, then name, each behind a flag.
    /// </summary>
    [Serializable]
    public class StartServerActivityStage : SerializableMetadata
    {
        public string stageName;
        public ActivityAwardConfig eliteAward;
        public ActivityAwardConfig normalAward;
        protected override void _Load(System.IO.BinaryReader reader)
        {
            if (reader.ReadBoolean()) 
            {
                // The factory makes the award subclass named in the stream, and that subclass
                // reads its own fields from the same reader.
                eliteAward = (ActivityAwardConfig)Metadata.SerializeObjectFactory.Create(reader.ReadString());
                eliteAward.Load(reader);
            }
            if (reader.ReadBoolean()) 
            {
                normalAward = (ActivityAwardConfig)Metadata.SerializeObjectFactory.Create(reader.ReadString());
                normalAward.Load(reader);
            }
            if (reader.ReadBoolean())
                stageName = reader.ReadString();
        }
    }
    [Serializable]
    public class StartServerActivityTemplate : ActivityTemplate
    {
        public StartServerActivityStage[] stages;
        protected override void _Load(System.IO.BinaryReader reader)
        {
            if (reader.ReadBoolean())
                button_icon = reader.ReadString();
            cate = (ActivityCategory)System.Enum.Parse(typeof(ActivityCategory), reader.ReadString());
            if (reader.ReadBoolean())
                detail_button_name = reader.ReadString();
            if (reader.ReadBoolean())
                detail_desc = reader.ReadString();
            detailInterface = reader.ReadInt32();
            id = reader.ReadInt32();
            is_show_awardlist = reader.ReadBoolean();
            is_show_detail = reader.ReadBoolean();
            is_visible = reader.ReadBoolean();
            layout_type = reader.ReadInt32();
            if (reader.ReadBoolean())
                name = reader.ReadString();
            priority = reader.ReadInt32();
            if (reader.ReadBoolean())
                reward_hint = reader.ReadString();
            if (reader.ReadBoolean())
                short_desc = reader.ReadString();
            // Stages come last, after short_desc. A false flag leaves stages null, and a false
            // slot flag leaves that stage null.
            if (reader.ReadBoolean()) 
            {
                stages = new StartServerActivityStage[reader.ReadInt32()];
                for (int i = 0; i < stages.Length; ++i)
                {
                    if (reader.ReadBoolean())
                    {
                        // The cast fails if the named type is not StartServerActivityStage.
                        stages[i] = (StartServerActivityStage)Metadata.SerializeObjectFactory.Create(reader.ReadString());
                        stages[i].Load(reader);
                    }
                }
            }
        }
    }
}
