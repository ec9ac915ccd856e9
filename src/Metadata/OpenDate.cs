/*
 * Config for a date and time split into six integer parts, plus a message string. The parts are
 * read in alphabetical field order rather than from year down to second.
 */
using System;

namespace Metadata
{
    [Serializable]
    public class OpenDate : Config
    {
        public int year;
        public int month;
        public int date;
        public int hour;
        public int minute;
        public int second;
        public string ServerNotOpenedYet;

        protected override void _Load(System.IO.BinaryReader reader)
        {
            date = reader.ReadInt32();
            hour = reader.ReadInt32();
            minute = reader.ReadInt32();
            month = reader.ReadInt32();
            if (reader.ReadBoolean())
                name = reader.ReadString();
            // second comes after name here because the reads follow the field names, not calendar
            // order.
            second = reader.ReadInt32();
            if (reader.ReadBoolean())
                ServerNotOpenedYet = reader.ReadString();
            year = reader.ReadInt32();
        }
    }
}
