/*
 * ActivityAward is the base for one time-limited activity and AwardEntry is one reward row in it;
 * derived activities override the virtual hooks. Server ActivityInfo enters through
 * UpdateFromInfo, which stores the time window and ongoing id and then calls ApplyInfo.
 * ObtainReward sends a claim that carries that id, and OpenAward handles the reply by showing the
 * error or passing the value to ApplyRewardIndex. GetState folds the AwardEntry states from
 * GetAwards into one state, and AwardEntry's static helpers build a reward's title, count, colour
 * and icon from its config subtype.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Metadata;
using ActivityControllers;
using ListItems;
using Gameplay;
using App.Layout;

namespace Activities
{
    public class ActivityAward : IComparable
    {
        public int BeginTime;
        public int EndTime;
        public Metadata.ActivityTemplate Template;
        public ActivityAward.StateChangedHandler Callback;
        /// <summary>
        /// The window is half-open: with BeginTime 100 and EndTime 200, server time 100 is inside
        /// and 200 is outside.
        /// </summary>
        public bool IsInTimeWindow()
        {
            var nTime = Game.Instance.CurrentTimeServer;
            return nTime < EndTime && nTime >= BeginTime;
        }
        public bool IsActive()
        {
            // Both the local switch and the template flag must be true; mVisableCmd starts true,
            // so only SetEnabled(false) hides an otherwise visible activity.
            return mVisableCmd && Template.is_visible;
        }
        public void SetEnabled(bool bVisable)
        {
            mVisableCmd = bVisable;
        }
        private bool mVisableCmd = true;
        public int InfoId()
        {
            return mOngoingId_;
        }
        private void SetOngoingId(int nId)
        {
            mOngoingId_ = nId;
        }
        private int mOngoingId_;

        public virtual void OnRefresh()
        { 
            
        }
        public virtual bool HandleProtocol(LANRAREL.IO.Protocol protocol)
        {
            return false;
        }
        public virtual bool HandleCommand(LANRAREL.Command cmd)
        {
            return false;
        }
        protected virtual void ApplyRewardIndex(int nIndex)
        {

        }
        //返回是否有奖励信息可领取。自己会刷新的活动，自己返回。其它的活动，通过结果靠外界的指令刷新。
        public virtual bool CanClaim()
        {
            return false;
        }
        protected virtual void ApplyInfo(LANRAREL.Rpcdata.ActivityInfo info)
        {

        }
        public virtual List<AwardEntry> GetAwards()
        {
            return new List<AwardEntry>();
        }
        public virtual void ObtainReward(int nIndex)
        {
            // The id sent is the ongoing id set by UpdateFromInfo, not the template id, so a claim
            // made before any info arrives sends 0.
            LANRAREL.ActivityObtainReward data = new LANRAREL.ActivityObtainReward();
            data.id = InfoId();
            // The index is sent as a byte, so it must lie in 0–255.
            data.index = (byte)nIndex;
            ProtocolSender.SendCommand(data);
        }

        public void OpenAward(int nErrorCode, int nVal)
        {
            // A nonzero code is shown both in chat and as a popup; only code 0 passes nVal on to
            // the subclass.
            if (nErrorCode != 0)
            {
                ChatMessenger.ShowMessage(ErrorMessages.Instance().GetErrorMessage(nErrorCode));
                SysMessageController.PopupById(nErrorCode);
            }
            else
            {
                ApplyRewardIndex(nVal);
            }
        }
        public int CompareTo(object obj)
        {
            ActivityAward other = this;
            ActivityAward b = obj as ActivityAward;

            // An ascending sort puts activities outside their window first and those inside after
            // them.
            if (other.IsInTimeWindow() && !b.IsInTimeWindow())
                return 1;
            else if (!other.IsInTimeWindow() && b.IsInTimeWindow())
                return -1;

            // Within the same window group, higher priority sorts later; equal priority returns 0.
            if (other.Template.priority > b.Template.priority)
                return 1;
            else if (other.Template.priority < b.Template.priority)
                return -1;
            return 0;
        }
        public void UpdateFromInfo(LANRAREL.Rpcdata.ActivityInfo info)
        {
            // Info for another template is ignored, so the same info can be offered to every
            // activity.
            if (info.activity_id != Template.id)
                return;
            BeginTime = info.begin_time;
            EndTime = info.end_time;
            SetOngoingId(info.id);
            ApplyInfo(info);
        }

        public virtual void OnReset()
        {

        }

        public virtual AwardEntry.AwardState GetState()
        {
            // The result is discarded; the call runs first so that an override which refreshes
            // itself does so before GetAwards is read.
            CanClaim();
            var nInfos = GetAwards();
            if (nInfos == null || nInfos.Count < 1)
                return AwardEntry.AwardState.None;
            // Completed wins if any entry is completed, otherwise None if any entry is None,
            // otherwise Pending. For example, [Pending, None] gives None and [None, Completed]
            // gives Completed.
            var result = AwardEntry.AwardState.Pending;
            foreach (var nInfo in nInfos)
            {
                if (nInfo.State == AwardEntry.AwardState.Completed)
                {
                    result = AwardEntry.AwardState.Completed;
                    break;
                }
                else if (nInfo.State == AwardEntry.AwardState.None)
                {
                    if (result == AwardEntry.AwardState.Pending)
                        result = AwardEntry.AwardState.None;
                }
            }
            return result;
        }

        public delegate void StateChangedHandler();
    }

    public class AwardEntry
    {
        public AwardState State;
        public ActivityAwardConfig Config;
        /// <summary>
        /// Scales the config count in GetTotalCount; for example, an item count of 5 with
        /// Multiplier 2 gives 10.
        /// </summary>
        public int Multiplier = 1;
        public enum AwardState
        {
            None,
            Pending,
            Completed
        }
        public bool IsCompleted
        {
            get
            {
                return State == AwardState.Completed;
            }
        }
        public static AwardEntry Create(ActivityAwardConfig info)
        {
            return new AwardEntry()
            {
                Config = info
            };
        }

        
        /// <summary>
        /// Each occurrence of both tokens is replaced.
        /// </summary>
        public static string ReplacePlaceholders(string pStr, string pActName, string pAwardName)
        {
            pStr = pStr.Replace("%activityname%", pActName);
            pStr = pStr.Replace("%awardname%", pAwardName);
            return pStr;
        }
        public int GetTotalCount()
        {
            return Multiplier * GetItemCount(Config);
        }

        public Color GetColor()
        {
            return GetItemColor(Config);
        }

        public static int GetItemCount(ActivityAwardConfig info)
        {
            // Experience and money configs keep this default of 1.
            int count = 1;
            //根据类型，获取数量
            if (info is ActivityAwardItem)
                count = (info as ActivityAwardItem).count;
            else if (info is ActivityAwardPackage)
                count = (info as ActivityAwardPackage).count;
            return count;
        }
        public static string GetTitle(ActivityAwardConfig info)
        {
            // A non-empty configured title is used as is; only an empty one is built from the
            // config subtype.
            string name = info.awardTitle;

            if (ExtendedString.IsNullOrEmpty(name))
            {
                if (info is Metadata.ActivityAwardExp)
                    name = (info as Metadata.ActivityAwardExp).exp.ToString() + "EXP";
                if (info is Metadata.ActivityAwardMoney)
                {
                    Metadata.ActivityAwardMoney award = info as Metadata.ActivityAwardMoney;
                    // Only positive amounts are listed, comma-joined in the order cash, bindCash,
                    // gameCoin. For example, cash 0, bindCash 20 and gameCoin 5 give "20BRB,5GB";
                    // all zero gives an empty name.
                    string text = string.Empty;
                    if (award.cash > 0)
                    {
                        text = award.cash.ToString() + "RB";
                    }
                    if (award.bindCash > 0)
                    {
                        text += (text == string.Empty ? string.Empty : ",") + award.bindCash.ToString() + "BRB";
                    }
                    if (award.gameCoin > 0)
                    {
                        text += (text == string.Empty ? string.Empty : ",") + award.gameCoin.ToString() + "GB";
                    }
                    name = text;
                }
                if (info is Metadata.ActivityAwardItem)
                {
                    int id = (info as Metadata.ActivityAwardItem).itemid;
                    // The item name is read from its template by item id.
                    name = Metadata.Template.GetValue(id).name;
                }
            }
            return name;
        }

        public static Color GetItemColor(ActivityAwardConfig info)
        {
            Color c = Color.white;
            if (info is Metadata.ActivityAwardItem)
            {
                int id = (info as Metadata.ActivityAwardItem).itemid;
                // An item whose template is not an IvtrItemTemplate keeps white, as in GetIconPath.
                Metadata.IvtrItemTemplate colorTmpl = Metadata.Template.GetValue(id) as Metadata.IvtrItemTemplate;
                if (colorTmpl != null)
                    c = ColorHelper.GetColor(colorTmpl.name_color);
            }
            return c;
        }

        public static string GetIconPath(ActivityAwardConfig info)
        {
            string img = string.Empty;
            if (info is Metadata.ActivityAwardExp)
            {
                img = CurrencyFormatter.GetExpIcon((info as Metadata.ActivityAwardExp).exp);
            }
            // Only one icon is chosen: cash if positive, else bindCash if positive, else the
            // game-coin icon, even when gameCoin is also zero.
            if (info is Metadata.ActivityAwardMoney)
            {
                if ((info as Metadata.ActivityAwardMoney).cash > 0)
                {
                    img = CurrencyFormatter.GetMoneyIcon((info as Metadata.ActivityAwardMoney).cash);
                }
                else if ((info as Metadata.ActivityAwardMoney).bindCash > 0)
                {
                    img = CurrencyFormatter.GetBindMoneyIcon((info as Metadata.ActivityAwardMoney).bindCash);
                }
                else
                {
                    img = CurrencyFormatter.GetGameMoneyIcon((info as Metadata.ActivityAwardMoney).gameCoin);
                }
            }
            if (info is Metadata.ActivityAwardPackage)
            {
                img = (info as Metadata.ActivityAwardPackage).icon_path;
            }
            if (info is Metadata.ActivityAwardItem)
            {
                // If the template is not an IvtrItemTemplate, img keeps its earlier value, which
                // is empty for an item config.
                Metadata.IvtrItemTemplate calcIconTmpl = Metadata.Template.GetValue((info as Metadata.ActivityAwardItem).itemid) as Metadata.IvtrItemTemplate;
                if (calcIconTmpl != null)              
                    img = calcIconTmpl.boy_icon_name;                    
            }
            return img;
        }
    }
}
