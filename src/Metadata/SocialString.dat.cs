/*
 * Deserializes social-feature text: return and wrong-action messages, plain text lines, format
 * strings, three group arrays, and two integers, maxFriendliness and numOneBatchFans. _Load reads
 * them in case-insensitive alphabetical order of field name. The format strings come first, then
 * the group arrays, the line strings, the two integers around name, and finally the ret, text and
 * wrongAction strings. Strings and arrays each have a boolean presence flag; the integers do not,
 * so every stream must carry both of them.
 */
using System;

namespace Metadata
{
    [Serializable]
    internal class SocialString : Config
    {
        /// <summary>
        /// Stored and read as a bare Int32 with no presence flag, just after name.
        /// </summary>
        public int numOneBatchFans;

        /// <summary>
        /// Read right after lineRecallContent and before name, also without a flag.
        /// </summary>
        public int maxFriendliness;

        public string retOffLine;

        public string retNoSpace;

        public string retNoFound;

        public string retDuplicate;

        public string retNotInitialized;

        public string wrongAction_gotoRoom_NotInHall;

        public string wrongAction_gotoRoom_NotExist;

        /// <summary>
        /// Declared before wrongAction_addBlacklist_Duplicate but read after it, since reads follow
        /// name order.
        /// </summary>
        public string wrongAction_addBlacklist_Self;

        public string wrongAction_addBlacklist_Duplicate;

        public string wrongAction_delBlacklist_Self;

        public string wrongAction_delBlacklist_NotExsit;

        public string wrongAction_askConcern_Self;

        public string wrongAction_askConcern_Duplicate;

        public string wrongAction_concernIt_Self;

        public string wrongAction_concernIt_Duplicate;

        public string wrongAction_concernIt_OnBlack;

        public string wrongAction_cancelConcern_Self;

        public string wrongAction_cancelConcern_NotExsit;

        public string wrongAction_wisper_Self;

        public string textPVPHall;

        public string textAlreadyInRoom;

        public string textIgnoreAttendRequest;

        public string textInvited;

        public string textInvitedFaild;

        public string textHello;

        public string textInputName;

        public string textEditSignature;

        public string textDanceTogetherReachLimit;

        public string textNotInRoom;

        public string formatRoomPosition;

        public string formatAddBlackAsk;

        public string formatCancelConcernAsk;

        public string formatNewFanNotify;

        public string formatFriendInviteNotify;

        public string formatFriendlessHint;

        public string formatFriendLogin;

        public string formatFriendLogout;

        public string formatAttentionOtherSucceed;

        public string formatAttentionMeNotify;

        public string formatCancelAttention;

        public string formatCancelAttentionMe;

        public string formatAge;

        public string formatVIPLevel;

        public string formatLevel;

        public string formatGroupNum;

        public string formatGroupNum_Fans;

        public string lineFrdOnlineTime;

        public string lineInviteContent;

        public string lineRecallContent;

        /// <summary>
        /// groupTitle, groupIcon and groupIndex each have their own flag and count, so _Load does
        /// not make their lengths match; code that indexes one array by another's length must check
        /// bounds itself.
        /// </summary>
        public string[] groupTitle;

        public string[] groupIcon;

        public int[] groupIndex;

        /// <summary>
        /// The constructor assigns nothing, so the integers read 0 and strings and arrays read null
        /// until _Load runs.
        /// </summary>
        public SocialString()
        {
        }

        /// <summary>
        /// A false flag leaves the field unassigned, so a reused instance keeps its earlier value
        /// there, while a new instance keeps null.
        /// </summary>
        protected override void _Load(System.IO.BinaryReader reader)
        {
            // formatAddBlackAsk is the first value in the stream. The format strings, seventeen in
            // all, are read in name order, which puts formatAge second and formatVIPLevel last.
            if (reader.ReadBoolean())
            {
                this.formatAddBlackAsk = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.formatAge = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.formatAttentionMeNotify = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.formatAttentionOtherSucceed = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.formatCancelAttention = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.formatCancelAttentionMe = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.formatCancelConcernAsk = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.formatFriendInviteNotify = reader.ReadString();
            }
            // formatFriendlessHint sits between formatFriendInviteNotify and formatFriendLogin
            // because the comparison ignores case; an ordinal sort would place it after
            // formatFriendLogout.
            if (reader.ReadBoolean())
            {
                this.formatFriendlessHint = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.formatFriendLogin = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.formatFriendLogout = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.formatGroupNum = reader.ReadString();
            }
            // formatGroupNum precedes formatGroupNum_Fans because the shorter prefix sorts first.
            if (reader.ReadBoolean())
            {
                this.formatGroupNum_Fans = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.formatLevel = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.formatNewFanNotify = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.formatRoomPosition = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.formatVIPLevel = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                // Each groupIcon element carries a flag, so single icons may be null; e.g. true,
                // 2, false, true, s gives null and then s.
                this.groupIcon = new string[reader.ReadInt32()];
                for (int i = 0; i < this.groupIcon.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.groupIcon[i] = reader.ReadString();
                    }
                }
            }
            if (reader.ReadBoolean())
            {
                // groupIndex is an int array, so after its count come raw Int32 values with no
                // per-element flags.
                this.groupIndex = new int[reader.ReadInt32()];
                for (int j = 0; j < this.groupIndex.Length; j++)
                {
                    this.groupIndex[j] = reader.ReadInt32();
                }
            }
            if (reader.ReadBoolean())
            {
                // groupTitle is read after groupIcon and groupIndex, the reverse of the
                // declaration order.
                this.groupTitle = new string[reader.ReadInt32()];
                for (int k = 0; k < this.groupTitle.Length; k++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.groupTitle[k] = reader.ReadString();
                    }
                }
            }
            if (reader.ReadBoolean())
            {
                this.lineFrdOnlineTime = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.lineInviteContent = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.lineRecallContent = reader.ReadString();
            }
            // maxFriendliness and numOneBatchFans are each four unconditional bytes; if the stream
            // ends here, ReadInt32 throws EndOfStreamException.
            this.maxFriendliness = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                // name is the field inherited from Config, read between the two integers.
                this.name = reader.ReadString();
            }
            this.numOneBatchFans = reader.ReadInt32();
            // The ret strings are read as Duplicate, NoFound, NoSpace, NotInitialized, OffLine,
            // which differs from their declaration order.
            if (reader.ReadBoolean())
            {
                this.retDuplicate = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.retNoFound = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.retNoSpace = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.retNotInitialized = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.retOffLine = reader.ReadString();
            }
            // The text strings follow, with textAlreadyInRoom first and textPVPHall last.
            if (reader.ReadBoolean())
            {
                this.textAlreadyInRoom = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.textDanceTogetherReachLimit = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.textEditSignature = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.textHello = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.textIgnoreAttendRequest = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.textInputName = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                // textInvited is read before textInvitedFaild because its name is a prefix of the
                // other.
                this.textInvited = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.textInvitedFaild = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.textNotInRoom = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.textPVPHall = reader.ReadString();
            }
            // The wrongAction strings close the stream, sorted by the part after the prefix, so
            // addBlacklist_Duplicate comes before addBlacklist_Self and wisper_Self is the final
            // read.
            if (reader.ReadBoolean())
            {
                this.wrongAction_addBlacklist_Duplicate = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.wrongAction_addBlacklist_Self = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.wrongAction_askConcern_Duplicate = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.wrongAction_askConcern_Self = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                // cancelConcern_NotExsit is read before cancelConcern_Self, following the same
                // name order.
                this.wrongAction_cancelConcern_NotExsit = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.wrongAction_cancelConcern_Self = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.wrongAction_concernIt_Duplicate = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                // concernIt_OnBlack falls between concernIt_Duplicate and concernIt_Self in the
                // stream.
                this.wrongAction_concernIt_OnBlack = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.wrongAction_concernIt_Self = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.wrongAction_delBlacklist_NotExsit = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.wrongAction_delBlacklist_Self = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.wrongAction_gotoRoom_NotExist = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.wrongAction_gotoRoom_NotInHall = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                // Nothing after this read checks that the stream is exhausted.
                this.wrongAction_wisper_Self = reader.ReadString();
            }
        }
    }
}
