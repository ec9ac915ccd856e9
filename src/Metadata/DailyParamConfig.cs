/*
 * Reads three daily integer counts and an optional array of week-day integers from a binary
 * stream, in alphabetical order of field names.
 */
using System;
using System.IO;
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;

namespace Metadata
{
    [Serializable]
    class DailyParamConfig : Config
    {
        public int expOpportunityDay;
        public int moneyOpportunityDay;
        public int collectOpportunityDay;
        public int[] freeCollectOpportunityWeekDay;
        protected override void _Load(BinaryReader reader)
        {
            // write collectOpportunityDay
            collectOpportunityDay = reader.ReadInt32();
            // write expOpportunityDay
            expOpportunityDay = reader.ReadInt32();
            // write freeCollectOpportunityWeekDay
            if(reader.ReadBoolean())
            {
                // The Int32 fields carry no presence flag. For example, collectOpportunityDay and
                // expOpportunityDay, then flag 1, count 2 and two values consume 4+4+1+4+8 = 21
                // bytes before moneyOpportunityDay.
                int freeCollectOpportunityWeekDaycount = reader.ReadInt32();
                this.freeCollectOpportunityWeekDay = new int[freeCollectOpportunityWeekDaycount];
                for(int freeCollectOpportunityWeekDay_i = 0; freeCollectOpportunityWeekDay_i < freeCollectOpportunityWeekDaycount; freeCollectOpportunityWeekDay_i++)
                    this.freeCollectOpportunityWeekDay[freeCollectOpportunityWeekDay_i] = reader.ReadInt32();
            }
            // write moneyOpportunityDay
            moneyOpportunityDay = reader.ReadInt32();
            // write name
            if(reader.ReadBoolean())
            {
                // name is the only flagged scalar here, and a false flag leaves it at its prior
                // value.
                this.name = reader.ReadString();
            }
        }
    }
}
