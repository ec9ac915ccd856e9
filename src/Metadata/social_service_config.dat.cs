/*
 * Loads labels_text, an optional string array with per-element flags, and then the inherited name;
 * the four nested enums are not read by _Load.
 */
using System;

namespace Metadata 
{
    [Serializable]
    public class PopList : Config 
    {
        [Serializable]
        public enum ClubState 
        {
            Have,
            Havent
        }

        /// <summary>
        /// Members take implicit values from 0 in declaration order, addBlacklist 0 through
        /// demiseHost 17, so inserting or reordering a member changes the numbers of all later
        /// ones.
        /// </summary>
        [Serializable]
        public enum FunctionType 
        {
            addBlacklist,
            delBlacklist,
            askconcern,
            concernIt,
            askDance,
            cancelConcern,
            copyName,
            details,
            findIt,
            inviteFamily,
            askFamily,
            propose,
            sendFlowers,
            sendMail,
            whisper,
            kick,
            moveToVisitors,
            demiseHost
        }

        [Serializable]
        public enum RelaionshipType 
        {
            mutualAttention,
            myAttention,
            attentionMe,
            blackList,
            stranger,
            self
        }

        /// <summary>
        /// Whatever is 0, which is also the value of an unassigned field of this type.
        /// </summary>
        [Serializable]
        public enum RoomPlayerType 
        {
            Whatever,
            Visitor,
            Player,
            Host,
            Self
        }

        public string[] labels_text;

        public PopList() 
        {
        }

        protected override void _Load(global::System.IO.BinaryReader reader) 
        {
            if (reader.ReadBoolean()) 
            {
                // A negative count makes this allocation throw OverflowException.
                this.labels_text = new string[reader.ReadInt32()];
                for (int i = 0; i < this.labels_text.Length; i++) 
                {
                    if (reader.ReadBoolean()) 
                    {
                        this.labels_text[i] = reader.ReadString();
                    }
                }
            }
            if (reader.ReadBoolean()) 
            {
                this.name = reader.ReadString();
            }
        }
    }
}
