/*
 * Holds, for each track type, the list of element groups loaded from a chart stream. Load reads a
 * count and then each group in type order, and GetTracks hands out the list for one type.
 */
using System.IO;
using System.Collections.Generic;
using DanceGame;

namespace Activities
{
    /// <summary>
    /// song里的全部段落的列表组
    /// </summary>
    internal class TrackSet
    {
        /// <summary>
        /// Ten slots, one per track type; a slot stays null for a type with no groups or one absent
        /// from the stream version.
        /// </summary>
        readonly List<ElementGroup>[] __Marksets = new List<ElementGroup>[GetTrackTypeCount()];
        public TrackSet() { }

        public void Load(BinaryReader br, int version)
        {
            // Versions 8 and up store 9 types, version 7 stores 8, and older ones store 7, so slot
            // 9 is never filled here.
            int num = 9;

            if (version < 8)
            {
                num = 8;
                if (version < 7)
                {
                    num = 7;
                }
            }

            for (int index = 0; index < num; ++index)
            {
                __Marksets[index] = null;

                int num2 = br.ReadInt32();
                // A zero or negative count leaves the slot null, so GetTracks can return null.
                if (num2 <= 0)
                {
                    continue;
                }

                __Marksets[index] = new List<ElementGroup>(num2);
                for (int i = 0; i < num2; i++)
                {
                    ElementGroup iMarkSet = ElementGroup.Create((TrackType)index, i);
                    // Groups the factory does not create are left out of the list.
                    if (iMarkSet != null)
                    {
                        __Marksets[index].Add(iMarkSet);
                        iMarkSet.Read(br, version);
                    }
                }
            }
        }
        public List<ElementGroup> GetTracks(TrackType markSetType) { return __Marksets[(int)markSetType]; }

        public static int GetTrackTypeCount() { return 10; }
    }
}
