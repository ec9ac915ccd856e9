/*
 * Specializes BabyPortraitActionTemplate for the child stage without adding fields.
 */
using System;
using System.IO;

namespace Metadata
{
    [System.Serializable]
    public class BabyChildPortraitActionTemplate : BabyPortraitActionTemplate
    {
        /// <summary>
        /// Reads exactly the same sequence as BabyPortraitActionTemplate._Load; the base method is
        /// overridden rather than called, so any change to the base layout must be repeated here.
        /// </summary>
        protected override void _Load(BinaryReader reader)
        {
            ActionID = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                BabyActionName = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                BabyExpressionName = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                BabySelectedGfxPath = reader.ReadString();
            }
            id = reader.ReadInt32();
            ItemID = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                name = reader.ReadString();
            }
            ShowOrderIndex = reader.ReadInt32();
        }
    }
}
