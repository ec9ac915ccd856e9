/*
 * Specializes BabyPortraitActionTemplate for the cradle and declares no fields of its own.
 */
using System;
using System.IO;

namespace Metadata
{
    [System.Serializable]
    public class BabyCradlePortraitActionTemplate : BabyPortraitActionTemplate
    {
        /// <summary>
        /// Mirrors the base _Load read for read: ActionID, three flagged strings, id, ItemID, the
        /// flagged name, then ShowOrderIndex; an edit to either layout must be matched in the
        /// other.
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
