/*
 * Holds the club feature's display strings and reads them from a binary stream. _Load reads every
 * field, including the inherited name, in alphabetical order of field names rather than
 * declaration order, so the stream layout follows that sorted list. Each scalar string is preceded
 * by a presence flag, and each of the five string arrays has a flag, an Int32 count, and then a
 * flag before every element. A field whose flag is false is not assigned, so on a freshly built
 * object it stays null.
 */
using System.IO;


namespace Metadata {

    #region ClubString

    [System.Serializable]
    public class ClubString : Config {

        /// <summary>
        /// Read last in the stream, since its name sorts after every other field, including the
        /// inherited name.
        /// </summary>
        public string[] titlePowerDesc;

        /// <summary>
        /// Elements can be null individually: each slot has its own presence flag, so a false flag
        /// leaves that slot empty while later slots still load.
        /// </summary>
        public string[] defaultTitles;

        public string[] targetOperationName;

        public string[] manageOperationName;

        public string createConfirm;

        public string modifyNameConfirm;

        public string modifyTitleConfirm;

        public string defaultAnnounce;

        public string inputNameDefaultMsg;

        public string inputNameHint;

        public string inputAbbrevNameDefaultMsg;

        public string inputAbbrevNameHint;

        public string titleNameLengthIllegal;

        public string levelNotEnough;

        public string moneyNotEnough;

        public string duplicateNameHint;

        public string createClubSuccessHint;

        public string agreeApplyHint;

        public string joinSuccessHint1;

        public string joinSuccessHint2;

        public string dissolveMsg;

        public string dissolveConfirm;

        public string dismisssConfirm;

        public string leaveConfirm;

        public string promptConfirm;

        public string depromptConfirm;

        public string online;

        public string day;

        public string hour;

        public string minute;

        public string second;

        public string applyJoin;

        public string recruitHint;

        public string temporailyNo;

        public string inviteNotifyMsg;

        public string inviteNotifyMsgNoInviter;

        public string recommendNotifyMsg;

        public string modifyAnnounceSucc;

        public string modifyNameSucc;

        public string modifyTitleSucc;

        public string modifyTitleNotifyClubMember;

        public string modifyTitleNotifyOther;

        public string modifyNameNotify;

        public string modifyNameNotifyOther;

        public string recommendSucc;

        public string inviteSucc;

        public string kickOutMsgToSelf;

        public string kickOutMsgToOther;

        public string contribute_success;

        public string contribute_hint;

        public string[] contribute_method;

        public string recruitHornDefaultContent;

        public string recruitHornLinkMsg;

        public string defaultClubAnnounce;

        public string separate;

        public string signInSuccessHint;

        public string leaveClub;

        public string leaveClubNotifySelf;

        public string leaveClubNotifyOther;

        public string newApplyHint;

        public string rankAwardSucc;

        public string applyConfirm;

        public string applySucc;

        public string promotionHintForTarget;

        public string promotionHintForOther;

        public string demotionHintForTarget;

        public string demotionNotifyForOther;

        public string masterAbdicateForTarget;

        public string masterAbdicateForOldMaster;

        public string masterAbdicateForOther;

        public string notModifyHint;

        public string levelupNotify;

        public string denyApplyHint;

        /// <summary>
        /// Parameterless constructor with an empty body; the fields declared here start null until
        /// _Load assigns them.
        /// </summary>
        public ClubString() {
        }

        /// <summary>
        /// Runs straight through, branching only on presence flags; a missing flag byte or
        /// truncated string makes BinaryReader throw EndOfStreamException, leaving earlier fields
        /// set and later ones untouched.
        /// </summary>
        protected override void _Load(BinaryReader reader) {
            // A false flag consumes one byte and reads nothing else, so each absent string costs
            // exactly one byte in the stream.
            if (reader.ReadBoolean()) {
                this.agreeApplyHint = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.applyConfirm = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.applyJoin = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.applySucc = reader.ReadString();
            }
            // The underscore names contribute_hint, contribute_method and contribute_success are
            // read as a run in that order, between applySucc and createClubSuccessHint.
            if (reader.ReadBoolean()) {
                this.contribute_hint = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                // Example: true, 3, then true and a string, false, true and a string gives a
                // three-slot array whose middle slot is null while the first and last are filled.
                this.contribute_method = new string[reader.ReadInt32()];
                // The count fixes how many element flags follow; a count of zero yields an empty
                // array, not null, and moves straight on to the next field.
                for (int i = 0; (i < this.contribute_method.Length); i = (i + 1)) {
                    if (reader.ReadBoolean()) {
                        this.contribute_method[i] = reader.ReadString();
                    }
                }
            }
            if (reader.ReadBoolean()) {
                this.contribute_success = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.createClubSuccessHint = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.createConfirm = reader.ReadString();
            }
            // day, hour, minute and second are scattered through the stream by the sort: day here,
            // hour after duplicateNameHint, minute after masterAbdicateForTarget, second after
            // recruitHornLinkMsg.
            if (reader.ReadBoolean()) {
                this.day = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.defaultAnnounce = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.defaultClubAnnounce = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.defaultTitles = new string[reader.ReadInt32()];
                for (int j = 0; (j < this.defaultTitles.Length); j = (j + 1)) {
                    if (reader.ReadBoolean()) {
                        this.defaultTitles[j] = reader.ReadString();
                    }
                }
            }
            if (reader.ReadBoolean()) {
                this.demotionHintForTarget = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.demotionNotifyForOther = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.denyApplyHint = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.depromptConfirm = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.dismisssConfirm = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.dissolveConfirm = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.dissolveMsg = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.duplicateNameHint = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.hour = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.inputAbbrevNameDefaultMsg = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.inputAbbrevNameHint = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.inputNameDefaultMsg = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.inputNameHint = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.inviteNotifyMsg = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.inviteNotifyMsgNoInviter = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.inviteSucc = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                // joinSuccessHint1 precedes joinSuccessHint2, so the digit suffix decides their
                // order.
                this.joinSuccessHint1 = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.joinSuccessHint2 = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.kickOutMsgToOther = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.kickOutMsgToSelf = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.leaveClub = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.leaveClubNotifyOther = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.leaveClubNotifySelf = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.leaveConfirm = reader.ReadString();
            }
            // levelNotEnough is read before levelupNotify; N and u order the same way whether or
            // not case is ignored.
            if (reader.ReadBoolean()) {
                this.levelNotEnough = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.levelupNotify = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                // Read between levelupNotify and masterAbdicateForOldMaster, so this array's
                // element flags and strings sit in the middle of the scalar strings.
                this.manageOperationName = new string[reader.ReadInt32()];
                for (int k = 0; (k < this.manageOperationName.Length); k = (k + 1)) {
                    if (reader.ReadBoolean()) {
                        this.manageOperationName[k] = reader.ReadString();
                    }
                }
            }
            if (reader.ReadBoolean()) {
                this.masterAbdicateForOldMaster = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.masterAbdicateForOther = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.masterAbdicateForTarget = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.minute = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.modifyAnnounceSucc = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.modifyNameConfirm = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.modifyNameNotify = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.modifyNameNotifyOther = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.modifyNameSucc = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.modifyTitleConfirm = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.modifyTitleNotifyClubMember = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.modifyTitleNotifyOther = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.modifyTitleSucc = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.moneyNotEnough = reader.ReadString();
            }
            // The inherited name takes its sorted place between moneyNotEnough and newApplyHint,
            // not a fixed position at the start or end.
            if (reader.ReadBoolean()) {
                this.name = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.newApplyHint = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.notModifyHint = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.online = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.promotionHintForOther = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.promotionHintForTarget = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.promptConfirm = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.rankAwardSucc = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.recommendNotifyMsg = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.recommendSucc = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.recruitHint = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.recruitHornDefaultContent = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.recruitHornLinkMsg = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.second = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.separate = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.signInSuccessHint = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                // targetOperationName is read near the end, after signInSuccessHint, although it
                // is declared third.
                this.targetOperationName = new string[reader.ReadInt32()];
                for (int l = 0; (l < this.targetOperationName.Length); l = (l + 1)) {
                    if (reader.ReadBoolean()) {
                        this.targetOperationName[l] = reader.ReadString();
                    }
                }
            }
            if (reader.ReadBoolean()) {
                this.temporailyNo = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.titleNameLengthIllegal = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                // Last read; after it the reader sits on the first byte after this object's data,
                // where any caller continuing on the same reader resumes.
                this.titlePowerDesc = new string[reader.ReadInt32()];
                for (int m = 0; (m < this.titlePowerDesc.Length); m = (m + 1)) {
                    if (reader.ReadBoolean()) {
                        this.titlePowerDesc[m] = reader.ReadString();
                    }
                }
            }
        }
    }

    #endregion
}
