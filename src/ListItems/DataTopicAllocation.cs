/*
 * Renders one issue of a topic lottery as a list row and controls the topic lottery screen.
 * UITopicLotteryItem reads a TopicLotteryData from its proxy, looks up the issue's serial in the
 * TopicLottery singleton for the title, and shows both sides' bet counts, percentages and a win
 * marker. TopicLotteryController subscribes to TopicLottery updates when built and needs the
 * screen root from BindLotteryRoot before the open and refresh paths can reach it. The popup
 * buttons of ShowLotteryResult lead back into a refresh while the first entry is selected.
 */
using ListItems;
using System;
using System.Collections.Generic;
using Metadata;
using UnityEngine;
using System.Collections;
using DanceGame;
using Gameplay;
using ActivityControllers;
using Activities;
public class UITopicLotteryItem : UIListItemBase
{

    UILabel _labelTitle = null;
    UILabel _labelText = null;
    UILabel _labelWinner = null;

    UILabel _labelOppoBetPercent = null;
    UILabel _labelOppoBetNum = null;
    GameObject _goOppoWin = null;

    UILabel _labelPropBetPercent = null;
    UILabel _labelPropBetNum = null;
    GameObject _goPropWin = null;

    public UITopicLotteryItem()
    {

    }


    /// <summary>
    /// Looks up the child widgets by path once; a null _labelTitle marks the cache as empty, so
    /// later updates reuse the same references.
    /// </summary>
    void FindCtrl()
    {
        if (null == _labelTitle)
        {
            _labelTitle = transform.Find("Label_topic1").GetComponent<UILabel>();

            _labelText = transform.Find("Label_topic0").GetComponent<UILabel>();

            _labelPropBetPercent = transform.Find("subdialog_considePercent/Label_percent").GetComponent<UILabel>();
            _labelPropBetNum = transform.Find("subdialog_considePercent/Label_num").GetComponent<UILabel>();
            _goPropWin = transform.Find("subdialog_considePercent/sprite_win").gameObject;

            _labelOppoBetPercent = transform.Find("subdialog_squarePercent/Label_percent").GetComponent<UILabel>();
            _labelOppoBetNum = transform.Find("subdialog_squarePercent/Label_num").GetComponent<UILabel>();
            _goOppoWin = transform.Find("subdialog_squarePercent/sprite_win").gameObject;
        }
    }

    protected override void OnUpdateItem(ListItemData data)
    {
        FindCtrl();
        // The do/while(false) block lets each failed check break out and skip the remaining label
        // updates, leaving the row as it was.
        do
        {
            if (Proxy == null)
            {
                break;
            }
            int index = Proxy.Index;
            if (index < 0)
            {
                break;
            }
            TopicLotteryData prob = Proxy.ListData as TopicLotteryData;
            if (prob == null)
            {
                break;
            }
            TopicLotterySerials tls = TopicLottery.GetInstance().FindSerialByIssue(prob.IssueId);
            if (tls == null)
            {
                // An issue with no matching serial hides the whole row instead of showing partial
                // data.
                NGUITools.SetActive(gameObject, false);
                break;
            }
            _labelText.text = string.Format(TopicLottery.topicStrings.issueFormat, prob.IssueId);

            _labelTitle.text = TopicLottery.GetInstance().FindSerialByIssue(prob.IssueId).title;

            // A tie is broken by adding the unit price to the opposing count, written back into
            // the shared data object; with any nonzero unitPrice the bump happens once and later
            // redraws see no tie.
            if (prob.OppoBetCount == prob.PropBetCount)
            {
                prob.OppoBetCount += TopicLottery.topicStrings.unitPrice;
            }
            _labelOppoBetNum.text = prob.OppoBetCount.ToString();
            _labelPropBetNum.text = prob.PropBetCount.ToString();
            // oppoWeight is the total of both sides, the divisor for the opposing share.
            int oppoWeight = prob.OppoBetCount + prob.PropBetCount;

            float oppoPercentf = 0;
            //避免除数为0

            if (oppoWeight != 0)
            {
                // Example: 1 opposing and 2 proposing bets give 1/3*100 = 33.3, shown as 33%, and
                // the other label gets 100 - 33 = 67%, so the two labels always sum to 100; a zero
                // total leaves 0% and 100%.
                oppoPercentf = (float)prob.OppoBetCount / oppoWeight * 100;
            }
            _labelOppoBetPercent.text = string.Format("{0}%", (int)oppoPercentf);

            _labelPropBetPercent.text = string.Format("{0}%", 100 - (int)oppoPercentf);

            // The two conditions are complementary, so exactly one win marker is active; the
            // opposing panel's marker lights when it has fewer bets.
            NGUITools.SetActive(_goOppoWin, prob.OppoBetCount < prob.PropBetCount);
            NGUITools.SetActive(_goPropWin, prob.OppoBetCount >= prob.PropBetCount);

        } while (false);
    }

}

namespace ListItems
{
    using System;
    using System.Collections.Generic;
    using DanceGame;
    using Gameplay;
    using Activities;

    public class TopicLotteryController : ControllerBase
    {
        public int SelectedRound;

        //整个竞猜模块的根节点
        UITopicLotteryRoot _screen_root = null;

        /// <summary>
        /// -1 means no entry is selected; Reinit restores it, and the popup callbacks refresh only
        /// when it is 0.
        /// </summary>
        public int SelectedIndex = -1;

        public TopicLotteryController(string canshu)
            : base(canshu)
        {
            // Unsubscribe removes a fresh Action over the same instance and method, which C#
            // delegate equality treats as this same handler.
            TopicLottery.GetInstance().OnUpdated += new Action(RefreshLottery);
        }

        public override void Unsubscribe()
        {
            TopicLottery.GetInstance().OnUpdated -= new Action(RefreshLottery);
        }

        public void BindLotteryRoot(UITopicLotteryRoot root)
        {
            _screen_root = root;
        }


        public override System.Collections.IEnumerator CreateRoutine()
        {
            // Loading is handed to DialogManager.EnsureUI; the base StartRoutine returns this
            // enumerator for the caller to run.
            return DialogManager.Instance().EnsureUI(typeof(UITopicLotteryRoot));

        }

        /// <summary>
        /// 点击题库竞猜入口
        /// </summary>
        public void OpenTopicLotteryRoot()
        {
            // The UI is fetched asynchronously and OpenTopicLottery then shows it through
            // _screen_root, so BindLotteryRoot must have run by then.
            DialogManager.Instance().GetUI(typeof(UITopicLotteryRoot), OpenTopicLottery);
        }

        public bool CloseTopicLotteryRoot()
        {
            // Returns the root's IsTopicLotteryOpen result and closes nothing itself; false while
            // no root is bound.
            if (null != _screen_root)
            {
                return _screen_root.IsTopicLotteryOpen();
            }
            return false;
        }

        /// <summary>
        /// Hides the inherited Name property with a method of the same name that returns the same
        /// value as CloseTopicLotteryRoot.
        /// </summary>
        public new bool Name()
        {
            return CloseTopicLotteryRoot();
        }

        /// <summary>
        /// 重新初始化
        /// </summary>
        public void Reinit()
        {
            SelectedIndex = -1;
            SelectedRound = 0;
        }

        public void ShowLotteryResult()
        {
            string error = string.Empty;
            float wait = 0f;
            PopupMessage willdo = null;
            // TryGetPeepCost fills error with the message text in both outcomes; on success the
            // confirm box is delayed by wait, OK leads to GoTopicRank and Cancel to
            // ResetTopicBetLottery, otherwise a plain box runs GotoTopicBetLottery on confirm.
            if (TopicLottery.GetInstance().TryGetPeepCost(out error, out wait))
            {
                willdo = SysMessageController.Popup(error, PopupMessage.MessageBoxStyle.Confirm, true);
                willdo.Delay(wait);
                willdo.OnOk += GoTopicRank;
                willdo.OnCancel += ResetTopicBetLottery;
            }
            else
            {
                willdo = SysMessageController.Popup(error, PopupMessage.MessageBoxStyle.Default, true);
                willdo.OnConfirm += GotoTopicBetLottery;
            }
        }

        public void RefreshLottery()
        {
            if (null != _screen_root)
            {
                _screen_root.Refresh();
            }

        }

        /// <summary>
        /// 调整选中显示
        /// </summary>
        public void RefreshSelection()
        {
            // The selection is saved, cleared to -1, and the saved index passed to RefreshCheck;
            // without a bound root SelectedIndex is left untouched.
            int id = SelectedIndex;
            if (null != _screen_root)
            {
                SelectedIndex = -1;
                _screen_root.RefreshCheck(id);
            }
        }

        #region private assistants
        private void OpenTopicLottery(Component component)
        {
            _screen_root.ShowTopicLottery(true);
        }
        #endregion

        #region 错误回调

        private void GoTopicRank(MessageContext msg)
        {
            // The drawn terms are asked for first. The list is refreshed locally only while the
            // first entry is selected.
            BabyRequests.RequestTermList();
            if (SelectedIndex == 0)
            {
                RefreshLottery();
            }
        }

        private void ResetTopicBetLottery(MessageContext msg)
        {
            if (SelectedIndex == 0)
            {
                RefreshLottery();
            }
        }

        private void GotoTopicBetLottery(MessageContext msg)
        {
            if (SelectedIndex == 0)
            {
                RefreshLottery();
            }
        }

        #endregion



    }

    /// <summary>
    /// Row payload: the issue number and the bet count of each side; OppoBetCount can be raised by
    /// the row's tie-break.
    /// </summary>
    public class TopicLotteryData : ListItemData
    {
        public int IssueId;
        public int OppoBetCount;
        public int PropBetCount;
    }
};
