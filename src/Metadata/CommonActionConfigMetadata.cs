/*
 * Reads CommonActionConfig, three optional ActionPair entries plus the inherited name, from a
 * BinaryReader using a flag byte before each value. Each present ActionPair is created through
 * SerializeObjectFactory.Create and then loads its beat length and two optional action strings
 * from the same reader.
 */
using System;
using System.IO;
using Metadata;

namespace Metadata
{
    #region CommonAction 表
    /// <summary>
    /// ActionPair's beat_length has no presence flag and is always read first as four bytes. The
    /// two action strings stay null when their flag byte is zero, with female_action read before
    /// male_action.
    /// </summary>
    [Serializable]
    public class ActionPair : SerializableMetadata
    {
        public string male_action = null;
        public string female_action = null;
        public System.Int32 beat_length;

        protected override void _Load(BinaryReader reader)
        {
            this.beat_length = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                this.female_action = reader.ReadString();
            }

            if (reader.ReadBoolean())
            {
                this.male_action = reader.ReadString();
            }

        }

    }
    #endregion
    #region Config 表
    [Serializable]
    internal class CommonActionConfig : Config
    {
        public Metadata.ActionPair dance_leisure_action;
        public Metadata.ActionPair dance_leisure_action_waitMusicStart;
        public Metadata.ActionPair dance_leisure_action_waitMusicEnd;

        /// <summary>
        /// The waitMusicEnd pair is read before waitMusicStart because the reads follow ordinal
        /// name order rather than declaration order.
        /// </summary>
        protected override void _Load(BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                this.dance_leisure_action = (Metadata.ActionPair)SerializeObjectFactory.Create(reader.ReadString());
                this.dance_leisure_action.Load(reader);
            }

            if (reader.ReadBoolean())
            {
                this.dance_leisure_action_waitMusicEnd = (Metadata.ActionPair)SerializeObjectFactory.Create(reader.ReadString());
                this.dance_leisure_action_waitMusicEnd.Load(reader);
            }

            if (reader.ReadBoolean())
            {
                this.dance_leisure_action_waitMusicStart = (Metadata.ActionPair)SerializeObjectFactory.Create(reader.ReadString());
                this.dance_leisure_action_waitMusicStart.Load(reader);
            }

            if (reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }

        }

    }
    #endregion
}
