/*
 * Award bundle that nests other awards. Each nested entry is read as a flag, a type name for the
 * factory, and then that type's own fields, so a package can hold any award subclass, including
 * another package.
 */
using System;

namespace Metadata
{
    [Serializable]
    public class ActivityAwardPackage : ActivityAwardConfig
    {
        public string icon_path;
        public ActivityAwardConfig[] awards;
        public int count;
        protected override void _Load(System.IO.BinaryReader reader)
        {
            if (reader.ReadBoolean()) 
                awardCondition = reader.ReadString();
            if (reader.ReadBoolean()) 
            {
                awards = new ActivityAwardConfig[reader.ReadInt32()];
                for (int i = 0; i < awards.Length; ++i) 
                {
                    // A false flag leaves this slot null, while the following reads stay aligned.
                    if (reader.ReadBoolean()) 
                    {
                        // The cast throws if the factory builds a type that is not an
                        // ActivityAwardConfig.
                        awards[i] = (ActivityAwardConfig)Metadata.SerializeObjectFactory.Create(reader.ReadString());
                        awards[i].Load(reader);
                    }
                }
            }
            if (reader.ReadBoolean())
                awardTitle = reader.ReadString();
            count = reader.ReadInt32();
            if (reader.ReadBoolean())
                icon_path = reader.ReadString();
        }

    }
}
