/*
 * Loads a set of user-facing text strings and a list of announcements, each tied to server ids,
 * from a binary stream. Every string field is preceded by a presence flag, and a false flag leaves
 * the field unchanged rather than clearing it. The read order is alphabetical by field name, with
 * announcements and the inherited name placed at their sorted positions. Adding a field means
 * inserting its read at its sorted position to stay in step with the writer.
 */
using System;
using System.IO;
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;

namespace Metadata
{
    [Serializable]
    class CommonString: Config
    {
        public string operationFrequently;
        public string agree;
        public string reject;
        public string surplus;
        public string weak_network;
        public string download_is_not_complete;
        public string quit_game;
        public string switch_to_waithall;
        public string switch_to_login;
        public string switch_to_offline;
        public string invite_hint;
        public string develop_hint;
        public string audition;
        public string confirm_select;
        public string choose_difficulty;
        public string current_difficulty;
        public string choose_mode;
        public string current_mode;
        public string update_to_big_package_wifi;
        public string update_to_big_package_3G;
        /// <summary>
        /// This stays null unless the stream's presence flag for it is true, and individual entries
        /// can also be null.
        /// </summary>
        public CommonString.Announcement[] announcements = null;
        public string ios512tips;

        [Serializable]
        public class Announcement: SerializableMetadata
        {
            public int[] serverids = null;
            public string content;

            /// <summary>
            /// content is read before serverids, again in alphabetical order. serverids holds plain
            /// Int32 values with no per-element flag, so a count of 3 consumes exactly twelve bytes
            /// after the count.
            /// </summary>
            protected override void _Load(BinaryReader reader)
            {
                // write content
                if(reader.ReadBoolean())
                {
                    this.content = reader.ReadString();
                }
                // write serverids
                if(reader.ReadBoolean())
                {
                    // A negative count throws on allocation, while zero gives an empty, non-null
                    // array.
                    int serveridscount = reader.ReadInt32();
                    this.serverids = new int[serveridscount];
                    for(int serverids_i = 0; serverids_i < serveridscount; serverids_i++)
                        this.serverids[serverids_i] = reader.ReadInt32();
                }
            }
        }
        /// <summary>
        /// The stream carries no field names, only flags, counts and values in a fixed sequence.
        /// Changing the order of any read below shifts every later field.
        /// </summary>
        protected override void _Load(BinaryReader reader)
        {
            // write agree
            if(reader.ReadBoolean())
            {
                this.agree = reader.ReadString();
            }
            // write announcements
            if(reader.ReadBoolean())
            {
                // Each announcement is stored as a presence flag, then a type name for
                // SerializeObjectFactory, then the announcement's own fields read through Load.
                int announcementscount = reader.ReadInt32();
                this.announcements = new CommonString.Announcement[announcementscount];
                for(int announcements_i = 0; announcements_i < announcementscount; announcements_i++)
                {
                    if(reader.ReadBoolean())
                    {
                        // The cast throws if the factory builds a type other than Announcement.
                        // Load has to follow Create before the next announcement flag is read,
                        // because Load consumes this entry's bytes.
                        this.announcements[announcements_i] = (CommonString.Announcement)SerializeObjectFactory.Create(reader.ReadString());
                        this.announcements[announcements_i].Load(reader);
                    }
                    else
                        this.announcements[announcements_i] = null;
                }
            }
            // write audition
            if(reader.ReadBoolean())
            {
                this.audition = reader.ReadString();
            }
            // write choose_difficulty
            if(reader.ReadBoolean())
            {
                this.choose_difficulty = reader.ReadString();
            }
            // write choose_mode
            if(reader.ReadBoolean())
            {
                this.choose_mode = reader.ReadString();
            }
            // write confirm_select
            if(reader.ReadBoolean())
            {
                this.confirm_select = reader.ReadString();
            }
            // write current_difficulty
            if(reader.ReadBoolean())
            {
                this.current_difficulty = reader.ReadString();
            }
            // write current_mode
            if(reader.ReadBoolean())
            {
                this.current_mode = reader.ReadString();
            }
            // write develop_hint
            if(reader.ReadBoolean())
            {
                this.develop_hint = reader.ReadString();
            }
            // write download_is_not_complete
            if(reader.ReadBoolean())
            {
                this.download_is_not_complete = reader.ReadString();
            }
            // write invite_hint
            if(reader.ReadBoolean())
            {
                this.invite_hint = reader.ReadString();
            }
            // write ios512tips
            if(reader.ReadBoolean())
            {
                this.ios512tips = reader.ReadString();
            }
            // write name
            if(reader.ReadBoolean())
            {
                // The inherited name falls between ios512tips and operationFrequently because of
                // where it sorts alphabetically.
                this.name = reader.ReadString();
            }
            // write operationFrequently
            if(reader.ReadBoolean())
            {
                this.operationFrequently = reader.ReadString();
            }
            // write quit_game
            if(reader.ReadBoolean())
            {
                this.quit_game = reader.ReadString();
            }
            // write reject
            if(reader.ReadBoolean())
            {
                this.reject = reader.ReadString();
            }
            // write surplus
            if(reader.ReadBoolean())
            {
                this.surplus = reader.ReadString();
            }
            // write switch_to_login
            if(reader.ReadBoolean())
            {
                this.switch_to_login = reader.ReadString();
            }
            // write switch_to_offline
            if(reader.ReadBoolean())
            {
                this.switch_to_offline = reader.ReadString();
            }
            // write switch_to_waithall
            if(reader.ReadBoolean())
            {
                this.switch_to_waithall = reader.ReadString();
            }
            // write update_to_big_package_3G
            if(reader.ReadBoolean())
            {
                this.update_to_big_package_3G = reader.ReadString();
            }
            // write update_to_big_package_wifi
            if(reader.ReadBoolean())
            {
                // update_to_big_package_wifi is read after the 3G variant, even though it is
                // declared before it.
                this.update_to_big_package_wifi = reader.ReadString();
            }
            // write weak_network
            if(reader.ReadBoolean())
            {
                this.weak_network = reader.ReadString();
            }
        }
    }
}
