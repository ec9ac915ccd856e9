/*
 * Routes lottery results to on-screen displayers chosen by show type, and turns awards into chat
 * and tooltip text. InitializeDisplayers creates the two static tables and fills them. It has to
 * run before any lookup, because both tables start out null. A result is either shown at once
 * through ShowLotteryResult, or queued by QueueLotteryResult into two parallel lists that
 * FlushQueuedResults later turns into one system chat line each before emptying them. The
 * remaining helpers build award descriptions, list an item's bag positions, and keep the current
 * displayer and a displaying flag for other code.
 */
using System;
using System.Collections.Generic;
using Metadata;
using ListItems;
using ActivityControllers;
using Gameplay;
using LANRAREL.Common;
using Config = Metadata.Config;
using Template = Metadata.Template;
using EResult = Gameplay.HandleResult;
using App.Layout;

namespace Activities
{
    class LotteryDisplay
    {
        /// <summary>
        /// QueueLotteryResult compares against this, so only the displayer stored here gets a live
        /// position update for a newly queued result.
        /// </summary>
        private static LotteryController currentDisplayer;
        private static bool isDisplaying;

        /// <summary>
        /// Loaded once, when the class is first used; FormatAwardLine reads its free and charge
        /// hint formats from here.
        /// </summary>
        public static Metadata.LotteryString lotteryStrings = Config.Item<LotteryString>();

        /// <summary>
        /// Null until InitializeDisplayers runs. A show type can map to a null controller, and
        /// ShowLotteryResult then reports it as missing.
        /// </summary>
        public static Dictionary<string, LotteryController> displayersByShowType = null;

        public static System.Collections.ArrayList pendingAwardIndexes = new System.Collections.ArrayList();

        public static System.Collections.ArrayList pendingTemplates = new System.Collections.ArrayList();

        /// <summary>
        /// Per show type, true selects the free award hint in FormatAwardLine and false the charge
        /// hint; of the registered types only Clock is true.
        /// </summary>
        public static Dictionary<string, bool> showTypeFlags = null;

        public static void RegisterDisplayers()
        {
            // Dictionary.Add throws on a duplicate key, so a second call without fresh tables
            // fails. Clock and Box are registered without a controller.
            displayersByShowType.Add("Clock", null);
            showTypeFlags.Add("Clock", true);
            displayersByShowType.Add("Box", null);
            showTypeFlags.Add("Box", false);
            displayersByShowType.Add("Tiger", UIControllerProvider.GetLotteryTiger());
            showTypeFlags.Add("Tiger", false);
        }

        // 初始化


        public static void InitializeDisplayers()
        {
            // New tables are created before registering, so running this again replaces the
            // earlier entries instead of hitting the duplicate-key check.
            displayersByShowType               = new Dictionary<string, LotteryController>();
            showTypeFlags = new Dictionary<string, bool>();
            RegisterDisplayers();
        }

        // 开始抽奖


        public static void ShowLotteryResult(LotteryTemplate h, int i)
        {
            // h.show_type picks the controller; the lottery is opened on it before the selected
            // position i is set.
            LotteryController lotteryDisplayer = displayersByShowType.Get<string, LotteryController>(h.show_type);
            if (lotteryDisplayer != null)
            {
                UnityEngine.Debug.Log("showtype of " + h.show_type + " detected");
                lotteryDisplayer.OpenLottery(h);
                lotteryDisplayer.SetSelectedPosition(i);
            }
            else
            {
                UnityEngine.Debug.LogError("Oh fuck! cannot find the displayer for show_type:" + h.show_type);
            }
        }

        public static void QueueLotteryResult(LotteryTemplate h, int i)
        {
            // Both lists are appended together, so entry k of one always belongs with entry k of
            // the other; FlushQueuedResults relies on that pairing.
            LotteryDisplay.pendingAwardIndexes.Add(i);
            LotteryDisplay.pendingTemplates.Add(h);
            LotteryController lotteryDisplayer = displayersByShowType.Get<string, LotteryController>(h.show_type);
            // The result is queued in every case, but only a displayer that is currently shown
            // hears about the new position right away.
            if (lotteryDisplayer != null && LotteryDisplay.GetCurrentDisplayer() == lotteryDisplayer)
            {
                lotteryDisplayer.OnPositionChanged(i);
            }
        }

        public static void FlushQueuedResults()
        {
            for (int i = 0; i < LotteryDisplay.pendingAwardIndexes.Count; i++)
            {


                // The queued award index is 1-based, so index 3 reads awards[2]. A show type
                // missing from showTypeFlags makes the indexer throw, which ends the loop before
                // the lists are cleared.
                string s = FormatAwardLine((int)LotteryDisplay.pendingAwardIndexes[i], showTypeFlags[(LotteryDisplay.pendingTemplates[i] as LotteryTemplate).show_type], (LotteryDisplay.pendingTemplates[i] as LotteryTemplate).awards[(int)LotteryDisplay.pendingAwardIndexes[i] - 1]);
                ChatMessenger.AddSystemMessage(s);
            }
            // Both lists are cleared together after the loop, so they start the next batch at the
            // same length.
            LotteryDisplay.pendingAwardIndexes.Clear();
            LotteryDisplay.pendingTemplates.Clear();
        }


        public static String DescribeAwardDetail(LotteryTemplate.Award h)
        {
            Metadata.GiftBagString giftBagString      = Config.Item<GiftBagString>();
            Metadata.ItemBagConfig itemBagConfigConfig = Config.Item<ItemBagConfig>();
            IvtrItemTemplate ivtrItemTemplate         = Template.GetValue(h.id) as IvtrItemTemplate;
            string msg_description                    = ivtrItemTemplate.name;
            // The star-framed hint block is added only when award_hint does not compare equal to
            // the empty string.
            if (h.award_hint.CompareTo(string.Empty) != 0)
            {
                msg_description += "\r\n"; // 固定格式, 多做了一次换行
                msg_description += "************";
                msg_description += "\r\n"; // 固定格式, 多做了一次换行
                msg_description += h.award_hint;
            }
            msg_description += "\r\n"; // 固定格式, 多做了一次换行
            msg_description += "************";
            msg_description += "\r\n"; // 增加换行符号
            msg_description         = msg_description + giftBagString.collocation[h.collocation] + "\r\n";
            // Whole seconds since startup; the expiry passed to the countdown is this value plus
            // life_time.
            int num                 = (int)UnityEngine.Time.time;
            // A life_time of 0 means no expiry, and the forever text is printed.
            if (h.life_time == 0)
            {
                msg_description = msg_description + giftBagString.deadline + itemBagConfigConfig.forever;
            }
            else
            {
                // The flag that FormatCountdown sets by reference is not read afterwards.
                bool flag = false;
                msg_description = msg_description + giftBagString.deadline + TimeFormatter.FormatCountdown(num + h.life_time, num, itemBagConfigConfig.forever, itemBagConfigConfig.day, itemBagConfigConfig.hour, itemBagConfigConfig.minute, itemBagConfigConfig.second, itemBagConfigConfig.outofdate, ref flag);
            }

            return msg_description;
        }



        public static String DescribeTemplateAwards(int h)
        {
            LotteryTemplate lotteryTemplate  = Template.GetValue(h) as LotteryTemplate;
            LotteryTemplate.Award[] awards = lotteryTemplate.awards;
            string msgBroadcast = string.Empty;
            for (int i = 0; i < awards.Length; i++)
            {
                // Each award adds two lines, level then description, so two awards give L1, D1,
                // L2, D2 on separate lines once the final newline is trimmed.
                msgBroadcast = msgBroadcast + awards[i].award_level + "\n";
                msgBroadcast = msgBroadcast + awards[i].award_desc + "\n";
            }
            // Only one trailing newline is cut; a template with no awards gives an empty string.
            if (msgBroadcast.Length > 0 && msgBroadcast[msgBroadcast.Length - 1] == '\n')
            {
                msgBroadcast = msgBroadcast.Substring(0, msgBroadcast.Length - 1);

            }
            return msgBroadcast;
        }

        public static String FormatAwardLine( int i, bool h, LotteryTemplate.Award m)
        {
            LotteryString lotteryString  = lotteryStrings;
            IvtrItemTemplate ivtrItemTemplate = Template.GetValue(m.id) as IvtrItemTemplate;

            // When h is true the free hint format is used; the index i fills the first slot of
            // whichever format is chosen.
            string s = lotteryString.charge_award_hint;
            if (h)
                s = lotteryString.free_award_hint;
            s = string.Format(s, i);
            // The item name is wrapped in its own color, followed by a switch back to white, so
            // the count suffix such as " X 5" shows in white.
            s = s + UIBaseStaticHelper._GetColorString(ColorHelper.ToColor(ivtrItemTemplate.name_color)) + ivtrItemTemplate.name + UIBaseStaticHelper._GetColorString(UnityEngine.Color.white) + " X " + m.count;

            return s;
        }



        public static System.Collections.ArrayList GetInventoryPositions(int h)
        {
            System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
            foreach (IvtrItem current in GameSingleton.GetZeroTypeBagItems().GetBagItemsById(h))
            {
                // Each position is added once per unit of the stack's count, so a stack of 3 at
                // position 7 gives 7, 7, 7.
                for (int i = 0; i < current.Count; i++)
                {
                    arrayList.Add(current.PosInInventory);
                }
            }
            return arrayList;
        }

        public static Octets BuildPayload(uint h, uint i, uint m, int n, int o, int p, float q, float r, float s)
        {
            return null;
        }

        public static LotteryController GetCurrentDisplayer()
        {
            return currentDisplayer;
        }

        public static void SetCurrentDisplayer(LotteryController h)
        {
            currentDisplayer = h;
        }

        public static void SetDisplaying(bool h)
        {
            isDisplaying = h;
        }

        public static bool IsDisplaying()
        {
            return isDisplaying;
        }
    }
}
