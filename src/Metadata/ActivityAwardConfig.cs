/*
 * Base award entry holding a title and a claim condition. It loads from a binary stream in which
 * each string follows a true/false presence flag.
 */
using System;

namespace Metadata
{
    [Serializable]
    public class ActivityAwardConfig : SerializableMetadata
    {
        public string awardTitle;                  //奖项描述
        public string awardCondition;              //奖项领取条件
        protected override void _Load(System.IO.BinaryReader reader)
        {
            if (reader.ReadBoolean())
                awardCondition = reader.ReadString();
            if (reader.ReadBoolean())
                awardTitle = reader.ReadString();
        }

    }
}
