/*
 * Fills an ActionConfig from a BinaryReader stream. Each of its 24 action arrays, and the
 * inherited name, sits behind a one-byte presence flag, so a false flag costs one byte and leaves
 * that field null. Int32 arrays are a count followed by that many raw integers. Arrays of
 * ActionPos2, ActionPos3 and ActionGender are a count followed, for each element, by a string
 * passed to SerializeObjectFactory.Create and then that element's own Load on the same reader.
 * _Load takes the fields in ordinal order of their names rather than in declaration order, so the
 * stream must be written in exactly that sequence.
 */
using System;
using System.IO;
using Metadata;

namespace Metadata
{
    #region Config 表
    /// <summary>
    /// Apart from its fields, ActionConfig declares only the _Load override, which reads every
    /// field once in a single forward pass.
    /// </summary>
    [Serializable]
    internal class ActionConfig : Config
    {
        /// <summary>
        /// The three danceNote arrays are read in the order Above140, Between90_140, Blew90, which
        /// is ordinal name order and not the order declared here.
        /// </summary>
        public System.Int32[] danceNoteBlew90BpmActs;
        public System.Int32[] danceNoteBetween90_140BpmActs;
        public System.Int32[] danceNoteAbove140BpmActs;
        /// <summary>
        /// Only danceShowPersonalActs among the personal lists holds raw Int32 values. The start,
        /// vote, victory and fail personal lists hold ActionGender objects built through the
        /// factory.
        /// </summary>
        public System.Int32[] danceShowPersonalActs;
        /// <summary>
        /// Partner and Team2 lists share ActionPos2, and Team3 lists use ActionPos3. The element
        /// type only decides the cast applied to the result of SerializeObjectFactory.Create, so a
        /// result of another type throws InvalidCastException and stops the load part-way.
        /// </summary>
        public Metadata.ActionPos2[] danceShowPartnerActs;
        public Metadata.ActionPos2[] danceShowTeam2Acts;
        public Metadata.ActionPos3[] danceShowTeam3Acts;
        /// <summary>
        /// The five ActionGender arrays are spread through the read order by name:
        /// failShowPersonalActs comes before leisureActs, then come the inherited name and the
        /// start, victory and vote lists.
        /// </summary>
        public Metadata.ActionGender[] leisureActs;
        public Metadata.ActionGender[] startShowPersonalActs;
        public Metadata.ActionGender[] voteShowPersonalActs;
        public Metadata.ActionGender[] victoryShowPersonalActs;
        public Metadata.ActionGender[] failShowPersonalActs;
        /// <summary>
        /// Each phase (start, vote, victory, fail) has a partner, Team2 and Team3 list. In the
        /// stream these are grouped by phase in ordinal order (fail, then start, victory, vote),
        /// with partner, personal, Team2 and Team3 inside each phase. leisureActs and name sit
        /// between the fail and start groups.
        /// </summary>
        public Metadata.ActionPos2[] startShowPartnerActs;
        public Metadata.ActionPos2[] voteShowPartnerActs;
        public Metadata.ActionPos2[] victoryShowPartnerActs;
        public Metadata.ActionPos2[] failShowPartnerActs;
        public Metadata.ActionPos2[] startShowTeam2Acts;
        public Metadata.ActionPos2[] voteShowTeam2Acts;
        public Metadata.ActionPos2[] victoryShowTeam2Acts;
        public Metadata.ActionPos2[] failShowTeam2Acts;
        public Metadata.ActionPos3[] startShowTeam3Acts;
        public Metadata.ActionPos3[] voteShowTeam3Acts;
        public Metadata.ActionPos3[] victoryShowTeam3Acts;
        public Metadata.ActionPos3[] failShowTeam3Acts;

        /// <summary>
        /// Reads strictly forward with no seeking, so one skipped or extra read shifts every later
        /// field. A zero flag leaves the field untouched, which on a fresh object means null, while
        /// a true flag with count 0 yields an empty array. Example: the leading bytes 01, 02 00 00
        /// 00, 05 00 00 00, 09 00 00 00 give danceNoteAbove140BpmActs = {5, 9} after 13 bytes.
        /// </summary>
        protected override void _Load(BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                // A negative count makes the array allocation throw OverflowException. A truncated
                // stream raises EndOfStreamException from the reader, and the fields assigned
                // before that point keep their new values.
                this.danceNoteAbove140BpmActs = new System.Int32[reader.ReadInt32()];
                for(int i = 0; i < this.danceNoteAbove140BpmActs.Length; i++)
                {
                    this.danceNoteAbove140BpmActs[i] = reader.ReadInt32();
                }
            }

            if (reader.ReadBoolean())
            {
                this.danceNoteBetween90_140BpmActs = new System.Int32[reader.ReadInt32()];
                for(int i = 0; i < this.danceNoteBetween90_140BpmActs.Length; i++)
                {
                    this.danceNoteBetween90_140BpmActs[i] = reader.ReadInt32();
                }
            }

            if (reader.ReadBoolean())
            {
                this.danceNoteBlew90BpmActs = new System.Int32[reader.ReadInt32()];
                for(int i = 0; i < this.danceNoteBlew90BpmActs.Length; i++)
                {
                    this.danceNoteBlew90BpmActs[i] = reader.ReadInt32();
                }
            }

            // Object arrays here carry no per-element presence flag, unlike those in
            // FakeActivityConfig and OnlineActivityAwardConfig. Every slot is filled, so the
            // stream must hold a factory string for each of the count elements.
            if (reader.ReadBoolean())
            {
                this.danceShowPartnerActs = new Metadata.ActionPos2[reader.ReadInt32()];
                for(int i = 0; i < this.danceShowPartnerActs.Length; i++)
                {
                    // The string read here goes to SerializeObjectFactory.Create and the result is
                    // cast to ActionPos2. A null result passes the cast and then throws
                    // NullReferenceException on the Load call that follows.
                    this.danceShowPartnerActs[i] = (Metadata.ActionPos2)SerializeObjectFactory.Create(reader.ReadString());
                    // Load must finish before the loop advances, because the next element's
                    // factory string starts right after this element's own bytes.
                    this.danceShowPartnerActs[i].Load(reader);
                }
            }

            if (reader.ReadBoolean())
            {
                this.danceShowPersonalActs = new System.Int32[reader.ReadInt32()];
                for(int i = 0; i < this.danceShowPersonalActs.Length; i++)
                {
                    this.danceShowPersonalActs[i] = reader.ReadInt32();
                }
            }

            if (reader.ReadBoolean())
            {
                this.danceShowTeam2Acts = new Metadata.ActionPos2[reader.ReadInt32()];
                for(int i = 0; i < this.danceShowTeam2Acts.Length; i++)
                {
                    this.danceShowTeam2Acts[i] = (Metadata.ActionPos2)SerializeObjectFactory.Create(reader.ReadString());
                    this.danceShowTeam2Acts[i].Load(reader);
                }
            }

            if (reader.ReadBoolean())
            {
                this.danceShowTeam3Acts = new Metadata.ActionPos3[reader.ReadInt32()];
                for(int i = 0; i < this.danceShowTeam3Acts.Length; i++)
                {
                    this.danceShowTeam3Acts[i] = (Metadata.ActionPos3)SerializeObjectFactory.Create(reader.ReadString());
                    this.danceShowTeam3Acts[i].Load(reader);
                }
            }

            if (reader.ReadBoolean())
            {
                this.failShowPartnerActs = new Metadata.ActionPos2[reader.ReadInt32()];
                for(int i = 0; i < this.failShowPartnerActs.Length; i++)
                {
                    this.failShowPartnerActs[i] = (Metadata.ActionPos2)SerializeObjectFactory.Create(reader.ReadString());
                    this.failShowPartnerActs[i].Load(reader);
                }
            }

            if (reader.ReadBoolean())
            {
                this.failShowPersonalActs = new Metadata.ActionGender[reader.ReadInt32()];
                for(int i = 0; i < this.failShowPersonalActs.Length; i++)
                {
                    this.failShowPersonalActs[i] = (Metadata.ActionGender)SerializeObjectFactory.Create(reader.ReadString());
                    this.failShowPersonalActs[i].Load(reader);
                }
            }

            if (reader.ReadBoolean())
            {
                this.failShowTeam2Acts = new Metadata.ActionPos2[reader.ReadInt32()];
                for(int i = 0; i < this.failShowTeam2Acts.Length; i++)
                {
                    this.failShowTeam2Acts[i] = (Metadata.ActionPos2)SerializeObjectFactory.Create(reader.ReadString());
                    this.failShowTeam2Acts[i].Load(reader);
                }
            }

            if (reader.ReadBoolean())
            {
                this.failShowTeam3Acts = new Metadata.ActionPos3[reader.ReadInt32()];
                for(int i = 0; i < this.failShowTeam3Acts.Length; i++)
                {
                    this.failShowTeam3Acts[i] = (Metadata.ActionPos3)SerializeObjectFactory.Create(reader.ReadString());
                    this.failShowTeam3Acts[i].Load(reader);
                }
            }

            if (reader.ReadBoolean())
            {
                this.leisureActs = new Metadata.ActionGender[reader.ReadInt32()];
                for(int i = 0; i < this.leisureActs.Length; i++)
                {
                    this.leisureActs[i] = (Metadata.ActionGender)SerializeObjectFactory.Create(reader.ReadString());
                    this.leisureActs[i].Load(reader);
                }
            }

            // name is not declared in ActionConfig; it is the member inherited from Config. It is
            // read between leisureActs and the start lists because that is where its name sorts.
            if (reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }

            if (reader.ReadBoolean())
            {
                this.startShowPartnerActs = new Metadata.ActionPos2[reader.ReadInt32()];
                for(int i = 0; i < this.startShowPartnerActs.Length; i++)
                {
                    this.startShowPartnerActs[i] = (Metadata.ActionPos2)SerializeObjectFactory.Create(reader.ReadString());
                    this.startShowPartnerActs[i].Load(reader);
                }
            }

            if (reader.ReadBoolean())
            {
                this.startShowPersonalActs = new Metadata.ActionGender[reader.ReadInt32()];
                for(int i = 0; i < this.startShowPersonalActs.Length; i++)
                {
                    this.startShowPersonalActs[i] = (Metadata.ActionGender)SerializeObjectFactory.Create(reader.ReadString());
                    this.startShowPersonalActs[i].Load(reader);
                }
            }

            if (reader.ReadBoolean())
            {
                this.startShowTeam2Acts = new Metadata.ActionPos2[reader.ReadInt32()];
                for(int i = 0; i < this.startShowTeam2Acts.Length; i++)
                {
                    this.startShowTeam2Acts[i] = (Metadata.ActionPos2)SerializeObjectFactory.Create(reader.ReadString());
                    this.startShowTeam2Acts[i].Load(reader);
                }
            }

            if (reader.ReadBoolean())
            {
                this.startShowTeam3Acts = new Metadata.ActionPos3[reader.ReadInt32()];
                for(int i = 0; i < this.startShowTeam3Acts.Length; i++)
                {
                    this.startShowTeam3Acts[i] = (Metadata.ActionPos3)SerializeObjectFactory.Create(reader.ReadString());
                    this.startShowTeam3Acts[i].Load(reader);
                }
            }

            if (reader.ReadBoolean())
            {
                this.victoryShowPartnerActs = new Metadata.ActionPos2[reader.ReadInt32()];
                for(int i = 0; i < this.victoryShowPartnerActs.Length; i++)
                {
                    this.victoryShowPartnerActs[i] = (Metadata.ActionPos2)SerializeObjectFactory.Create(reader.ReadString());
                    this.victoryShowPartnerActs[i].Load(reader);
                }
            }

            if (reader.ReadBoolean())
            {
                this.victoryShowPersonalActs = new Metadata.ActionGender[reader.ReadInt32()];
                for(int i = 0; i < this.victoryShowPersonalActs.Length; i++)
                {
                    this.victoryShowPersonalActs[i] = (Metadata.ActionGender)SerializeObjectFactory.Create(reader.ReadString());
                    this.victoryShowPersonalActs[i].Load(reader);
                }
            }

            if (reader.ReadBoolean())
            {
                this.victoryShowTeam2Acts = new Metadata.ActionPos2[reader.ReadInt32()];
                for(int i = 0; i < this.victoryShowTeam2Acts.Length; i++)
                {
                    this.victoryShowTeam2Acts[i] = (Metadata.ActionPos2)SerializeObjectFactory.Create(reader.ReadString());
                    this.victoryShowTeam2Acts[i].Load(reader);
                }
            }

            if (reader.ReadBoolean())
            {
                this.victoryShowTeam3Acts = new Metadata.ActionPos3[reader.ReadInt32()];
                for(int i = 0; i < this.victoryShowTeam3Acts.Length; i++)
                {
                    this.victoryShowTeam3Acts[i] = (Metadata.ActionPos3)SerializeObjectFactory.Create(reader.ReadString());
                    this.victoryShowTeam3Acts[i].Load(reader);
                }
            }

            if (reader.ReadBoolean())
            {
                this.voteShowPartnerActs = new Metadata.ActionPos2[reader.ReadInt32()];
                for(int i = 0; i < this.voteShowPartnerActs.Length; i++)
                {
                    this.voteShowPartnerActs[i] = (Metadata.ActionPos2)SerializeObjectFactory.Create(reader.ReadString());
                    this.voteShowPartnerActs[i].Load(reader);
                }
            }

            if (reader.ReadBoolean())
            {
                this.voteShowPersonalActs = new Metadata.ActionGender[reader.ReadInt32()];
                for(int i = 0; i < this.voteShowPersonalActs.Length; i++)
                {
                    this.voteShowPersonalActs[i] = (Metadata.ActionGender)SerializeObjectFactory.Create(reader.ReadString());
                    this.voteShowPersonalActs[i].Load(reader);
                }
            }

            if (reader.ReadBoolean())
            {
                this.voteShowTeam2Acts = new Metadata.ActionPos2[reader.ReadInt32()];
                for(int i = 0; i < this.voteShowTeam2Acts.Length; i++)
                {
                    this.voteShowTeam2Acts[i] = (Metadata.ActionPos2)SerializeObjectFactory.Create(reader.ReadString());
                    this.voteShowTeam2Acts[i].Load(reader);
                }
            }

            // voteShowTeam3Acts sorts last, so it is the final read. _Load does not check for any
            // bytes left after it.
            if (reader.ReadBoolean())
            {
                this.voteShowTeam3Acts = new Metadata.ActionPos3[reader.ReadInt32()];
                for(int i = 0; i < this.voteShowTeam3Acts.Length; i++)
                {
                    this.voteShowTeam3Acts[i] = (Metadata.ActionPos3)SerializeObjectFactory.Create(reader.ReadString());
                    this.voteShowTeam3Acts[i].Load(reader);
                }
            }

        }

    }
    #endregion
}
