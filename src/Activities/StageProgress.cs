/*
 * Implements two activity types. StageProgress holds a normal and an elite award per day of a
 * server-opening event. A detail notify selects the current day and sets every award's state from
 * finish and obtain bitmasks, while claim requests go out with the server-side id.
 * UpgradeAwardActivity keeps a 64-bit obtain mask and reports Completed while the player's level
 * reaches a threshold whose reward bit is still clear.
 */
using System;
using System.Collections.Generic;
using Metadata;
using LANRAREL;
using UnityEngine;
using Gameplay;

namespace Activities
{
    public class StageProgress : ActivityAward
    {
        /// <summary>
        /// Zero-based day index, taken from the notify's one-based day.
        /// </summary>
        private int currentDay;
        private int dayProgress;
        /// <summary>
        /// One inner list per template stage, always with two entries: index 0 normal, index 1
        /// elite.
        /// </summary>
        private List<List<AwardEntry>> awardsByDay = new List<List<AwardEntry>>();
        /// <summary>
        /// Stays -1 until ApplyInfo or a detail notify supplies it; it is sent as aid when
        /// claiming.
        /// </summary>
        private int serverId = -1;
        public StageProgress()
        {
        }
        public int GetCurrentStage() { return currentDay; }
        /// <summary>
        /// Rebuilds the per-day award list from the template. The Template must already be a
        /// StartServerActivityTemplate when this runs.
        /// </summary>
        public override void OnRefresh()
        {
            StartServerActivityTemplate startServerActivityTemplate = Template as StartServerActivityTemplate;
            awardsByDay.Clear();
            for (int i = 0; i < startServerActivityTemplate.stages.Length; i++)
            {
                List<AwardEntry> list = new List<AwardEntry>();
                list.Add(new AwardEntry
                {
                    Config = startServerActivityTemplate.stages[i].normalAward
                });
                list.Add(new AwardEntry
                {
                    Config = startServerActivityTemplate.stages[i].eliteAward
                });
                awardsByDay.Add(list);
            }
        }
        /// <summary>
        /// An out-of-range day yields a new empty list rather than an error. An in-range day
        /// returns the stored list itself.
        /// </summary>
        public List<AwardEntry> GetStageAwards(int day)
        {
            List<AwardEntry> result = new List<AwardEntry>();
            if (day >= 0 && day < awardsByDay.Count)
            {
                result = awardsByDay[day];
            }
            return result;
        }
        public override List<AwardEntry> GetAwards()
        {
            int day = this.GetCurrentStage();
            return this.GetStageAwards(day);
        }
        public override bool HandleCommand(LANRAREL.Command command)
        {
            if (command is ActivityOpenServerDetailNotify)
            {
                this.ApplyOpenServerDetail(command as ActivityOpenServerDetailNotify);
                return true;
            }
            if (command is OpenServerObtainReward_Re)
            {
                base.OpenAward((command as OpenServerObtainReward_Re).retcode, (command as OpenServerObtainReward_Re).id);
                return true;
            }
            return false;
        }
        protected override void ApplyInfo(LANRAREL.Rpcdata.ActivityInfo info)
        {
            serverId = info.id;
        }
        /// <summary>
        /// A notify for another activity id is ignored. finish_progress is indexed by the
        /// zero-based day, so day 1 reads element 0.
        /// </summary>
        public void ApplyOpenServerDetail(ActivityOpenServerDetailNotify notify)
        {
            if (notify.activity_id != Template.id)
            {
                return;
            }
            currentDay = notify.day - 1;
            dayProgress = (int)notify.info.finish_progress[currentDay];
            serverId = notify.id;
            this.ApplyMasks(notify.info.finish_mask, notify.info.obtain_reward_mask);
            if (Callback != null)
            {
                Callback();
            }
        }

        /// <summary>
        /// Bits are read in order day 0 normal, day 0 elite, day 1 normal, and so on, so award j of
        /// day i uses bit i*2+j. Finished and obtained gives Pending; finished but not obtained
        /// gives Completed; unfinished gives None.
        /// </summary>
        private void ApplyMasks(int finishMask, int obtainMask)
        {
            int bit = 1;
            for (int i = 0; i < awardsByDay.Count; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    bool finished = 0 != (finishMask & bit);
                    bool obtained = 0 != (obtainMask & bit);
                    bit <<= 1;
                    if (finished)
                    {
                        if (obtained)
                        {
                            awardsByDay[i][j].State = AwardEntry.AwardState.Pending;
                        }
                        else
                        {
                            awardsByDay[i][j].State = AwardEntry.AwardState.Completed;
                        }
                    }
                    else
                    {
                        awardsByDay[i][j].State = AwardEntry.AwardState.None;
                    }
                }
            }
            ActivityManager.GetInstance().RaiseAwardStatusChanged();
        }

        /// <summary>
        /// Index splits into day and tier: index 5 is day 2, elite. After the state is set, the
        /// reward hint is filled from the template name and the award title, and shown only when
        /// the result is non-empty.
        /// </summary>
        protected override void ApplyRewardIndex(int index)
        {
            awardsByDay[index / 2][index % 2].State = AwardEntry.AwardState.Pending;
            if (Callback != null)
            {
                Callback();
            }
            string text = Template.reward_hint;
            text = AwardEntry.ReplacePlaceholders(text, Template.name, AwardEntry.GetTitle(awardsByDay[index / 2][index % 2].Config));
            if (!string.IsNullOrEmpty(text))
            {
                ActivityControllers.ChatMessenger.ShowHint(text);
            }
            ActivityManager.GetInstance().RaiseAwardStatusChanged();
        }
        /// <summary>
        /// The index is narrowed to a byte. The server's reply comes back as
        /// OpenServerObtainReward_Re through HandleCommand.
        /// </summary>
        public override void ObtainReward(int index)
        {
            ProtocolSender.SendCommand(new OpenServerObtainReward
            {
                id = (byte)index,
                aid = serverId
            });
        }
    }

    public class UpgradeAwardActivity : ActivityAward
    {
        /// <summary>
        /// Bit i is set once the reward for levels[i] has been obtained.
        /// </summary>
        private long obtainMask;

        public UpgradeAwardActivity()
        {
        }
        /// <summary>
        /// Type 3200 replaces the mask, and a successful 3202 sets bit id&amp;63. As in
        /// SceneAwardActivity, Callback and the award-status event fire for every command offered,
        /// but only these two types return true.
        /// </summary>
        public override bool HandleCommand(LANRAREL.Command command)
        {
            bool result = false;
            switch (command.type)
            {
            case 3200:
                LevelUpRewardInfoNotify levelUpRewardInfoNotify = command as LevelUpRewardInfoNotify;
                obtainMask = levelUpRewardInfoNotify.reward_obtain_mask;
                result = true;
                break;
            case 3202:
                LevelUpRewardObtain_Re levelUpRewardObtain_Re = command as LevelUpRewardObtain_Re;
                if (levelUpRewardObtain_Re.retcode == 0)
                {
                    obtainMask |= 1L << (levelUpRewardObtain_Re.id & 63);
                }
                result = true;
                break;
            }
            if (Callback != null)
            {
                Callback();
            }
            ActivityManager.GetInstance().RaiseAwardStatusChanged();
            return result;
        }

        public bool IsRewardObtained(int index)
        {
            return (obtainMask >> index & 1L) == 1L;
        }

        /// <summary>
        /// Completed when any threshold is at or below the player's display level and its bit is
        /// clear. Example: levels {10, 20} at level 15 give Completed with mask 0 and None with
        /// mask 1.
        /// </summary>
        public override AwardEntry.AwardState GetState()
        {
            UpgradeAwardActivityTemplate upgradeAwardActivityTemplate = Template as UpgradeAwardActivityTemplate;
            if (upgradeAwardActivityTemplate != null)
            {
                for (int i = 0; i < upgradeAwardActivityTemplate.levels.Length; i++)
                {
                    if (LocalPlayer.GetInstance().DisplayLevel() >= upgradeAwardActivityTemplate.levels[i] && !this.IsRewardObtained(i))
                    {
                        return AwardEntry.AwardState.Completed;
                    }
                }
            }
            return AwardEntry.AwardState.None;
        }
    }
}
