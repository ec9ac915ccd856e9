/*
 * Base template for baby portrait actions, holding an action id, action, expression and
 * selected-effect names, an item id and a display order index. The child, cradle and infant
 * subclasses override _Load with this same read sequence.
 */
using System;
using System.IO;

namespace Metadata
{
    [System.Serializable]
    public class BabyPortraitActionTemplate : Template
    {
        public int ActionID;
        public string BabyActionName;
        public string BabyExpressionName;
        public string BabySelectedGfxPath;
        public int ItemID;
        public int ShowOrderIndex;

        /// <summary>
        /// ActionID is read first and ShowOrderIndex last, in alphabetical order ignoring case, and
        /// each string has its own presence flag.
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
