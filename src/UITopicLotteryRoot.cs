/*
 * Drives a topic lottery dialog with five tabs: the current and previous topic, past topics, the
 * exchange list and the rules. OnPreInit creates the two dialogs, and OnPostInit binds this root
 * to the shared TopicLotteryController, looks up every widget by hierarchy path and registers the
 * event handlers. A tab click goes through RefreshCheck, which stores the tab index in the
 * controller's SelectedIndex and either sends a data request or calls Refresh at once. Refresh
 * first toggles the panels through UpdateTopicUI and then fills them through RefreshInfo, reading
 * term, history and price data from the TopicLottery singleton.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DanceGame;
using Activities;
using ActivityControllers;
using ListItems;
using Gameplay;
using LANRAREL;
using LANRAREL.Rpcdata;
using Metadata;
using UnityEngine;

public class UITopicLotteryRoot : MBRootBase
{
    /// <summary>
    /// Each value's number is used as an index into _chkTopic and as the controller's
    /// SelectedIndex. Only the first five values have a checkbox, so Reserved and any larger value
    /// fall to the default branches.
    /// </summary>
    public enum TopicLotteryState
    {
        CurrentTopic,                       // 本期
        LastTopic,                          // 上期
        PastTopics,                         // 往期竞猜
        Exchange,                           // 兑换
        Rules,                              // 玩法规则
        Reserved,
    }
    /// <summary>
    /// Tab checkboxes, indexed by TopicLotteryState; they are filled in OnPostInit from items named
    /// "subdialog_0" to "subdialog_4".
    /// </summary>
    UICheckbox[] _chkTopic = null;
    GameObject _goTopicPanel = null;
    GameObject _goTopicCommon = null;
    UILabel _labelTitleText = null;
    UILabel _labelTitleContent = null;
    UILabel _labelOppoContent = null;
    UILabel _labelPropContent = null;
    UILabel _labelPeepDeadLine = null;

    /// <summary>
    /// Widgets for the two sides of a topic: vote totals and percentages, the win markers and the
    /// result peep button.
    /// </summary>
    UIImageButton _btResultPeep = null;
    GameObject _goOppoPercent = null;
    UISprite _sprtOppoWin = null;
    UILabel _labelOppoBetPercent = null;
    UILabel _labelOppoBetNum = null;
    GameObject _goPropPercent = null;
    UISprite _sprtPropWin = null;
    UILabel _labelPropBetPercent = null;
    UILabel _labelPropBetNum = null;

    /// <summary>
    /// The player's own stake on each side; these are shown only for the current term.
    /// </summary>
    GameObject _goMyBetText = null;
    GameObject _goOppoMyBet = null;
    UILabel _labelOppoMyBetNum = null;
    GameObject _goPropMyBet = null;
    UILabel _labelpropMyBetNum = null;

    /// <summary>
    /// Panel shown while the current term is open for betting, with its buy and draw deadlines.
    /// </summary>
    GameObject _goTopicBet = null;
    UILabel _labelBuyDeadLine = null;
    UILabel _labelLotteryDeadLine = null;
    UIImageButton _btDoBet = null;

    /// <summary>
    /// Panel for the previous term's winner; it stays hidden when that term has no winner.
    /// </summary>
    GameObject _goTopicWinner = null;
    UILabel _labelWinnerName = null;
    UILabel _labelWinNum = null;

    GameObject _goPastTopicPanel = null;
    UIListView _listPastTopics = null;

    GameObject _goRulesPanel = null;
    UILabel _labelRules = null;

    UILabel _myLucyNum = null;
    GameObject _goExchangePanel = null;
    UIListView _listExchange = null;

    GameObject _goSlider = null;

    MBDlgBase _dlgTopic = null;
    UITopicBet _dlgBet = null;
    TopicLotteryController _controller = null;

    protected override void OnPreInit()
    {
        // Both dialogs must exist before OnPostInit runs, because OnPostInit reads the checkboxes
        // from _dlgTopic and _RegisterEvent hooks its show and hide events.
        _dlgTopic = CreateDialog<MBDlgBase>("dialog_lotteryTopic").GetComponent<MBDlgBase>();
        _dlgBet = CreateDialog<UITopicBet>("dialog_quickBuy").GetComponent<UITopicBet>();
    }

    protected override void OnPostInit()
    {
        // The root registers itself with the controller so the controller can reach it. OnDestroy
        // clears this binding again.
        _controller = UIControllerManager.GetUIController<TopicLotteryController>("UITopicLotteryController");
        _controller.BindLotteryRoot(this);

        // Five boxes, matching CurrentTopic through Rules; their positions must line up with the
        // enum values.
        _chkTopic = new UICheckbox[5];
        for (int i = 0; i < _chkTopic.Length; ++i)
        {
            _chkTopic[i] = _dlgTopic.GetDlgItem<UICheckbox>("subdialog_" + i);
        }

        // Every lookup below uses a fixed path into the prefab. Renaming a node in the prefab
        // makes Find return null, and the following GetComponent or gameObject access then throws.
        _goTopicPanel = transform.Find("dialog_lotteryTopic/content/subdialog_topic").gameObject;
        _goTopicCommon = transform.Find("dialog_lotteryTopic/content/subdialog_topic/subdialog_topicCommon").gameObject;
        Transform trans = _goTopicCommon.transform;
        _labelTitleText = trans.Find("Label_topic0").GetComponent<UILabel>();
        _labelTitleContent = trans.Find("Label_topic1").GetComponent<UILabel>();
        _labelOppoContent = trans.Find("subdialog_square/Label_topicContent").GetComponent<UILabel>();
        _labelPropContent = trans.Find("subdialog_conside/Label_topicContent").GetComponent<UILabel>();
        _labelPeepDeadLine = trans.Find("Label_topic3").GetComponent<UILabel>();
        _goOppoPercent = trans.Find("subdialog_squarePercent").gameObject;
        _labelOppoBetPercent = trans.Find("subdialog_squarePercent/Label_percent").GetComponent<UILabel>();
        _labelOppoBetNum = trans.Find("subdialog_squarePercent/Label_num").GetComponent<UILabel>();
        _sprtOppoWin = trans.Find("subdialog_squarePercent/sprite_win").GetComponent<UISprite>();
        _goPropPercent = trans.Find("subdialog_considePercent").gameObject;
        _labelPropBetPercent = trans.Find("subdialog_considePercent/Label_percent").GetComponent<UILabel>();
        _labelPropBetNum = trans.Find("subdialog_considePercent/Label_num").GetComponent<UILabel>();
        _sprtPropWin = trans.Find("subdialog_considePercent/sprite_win").GetComponent<UISprite>();
        _btResultPeep = trans.Find("Button_stole").GetComponent<UIImageButton>();
        _goMyBetText = trans.Find("Label_topic4").gameObject;
        _goOppoMyBet = trans.Find("subdialog_mysquarePercent").gameObject;
        _labelOppoMyBetNum = trans.Find("subdialog_mysquarePercent/Label_num").GetComponent<UILabel>();
        _goPropMyBet = trans.Find("subdialog_myconsidePercent").gameObject;
        _labelpropMyBetNum = trans.Find("subdialog_myconsidePercent/Label_num").GetComponent<UILabel>();

        _goTopicBet = transform.Find("dialog_lotteryTopic/content/subdialog_topic/subdialog_topicNow").gameObject;
        trans = _goTopicBet.transform;
        _btDoBet = trans.Find("Button_stake").GetComponent<UIImageButton>();
        _labelBuyDeadLine = trans.Find("Label_deadlinetime").GetComponent<UILabel>();
        _labelLotteryDeadLine = trans.Find("Label_lotterytime").GetComponent<UILabel>();

        _goTopicWinner = transform.Find("dialog_lotteryTopic/content/subdialog_topic/subdialog_rank").gameObject;
        trans = _goTopicWinner.transform;
        _labelWinnerName = trans.Find("panel_rank/Label_name").GetComponent<UILabel>();
        _labelWinNum = trans.Find("panel_rank/Label_winNum").GetComponent<UILabel>();

        _goPastTopicPanel = transform.Find("dialog_lotteryTopic/content/subdialog_pastTopic").gameObject;
        trans = _goPastTopicPanel.transform;
        _listPastTopics = trans.Find("list_rank").GetComponent<UIListView>();
        // Both lists have to register their item prefab and default type before anything calls
        // AddItem on them.
        _listPastTopics.SetPrefabType<UITopicLotteryItem>("item_rankInfo");
        _listPastTopics.DefaultItemType = "item_rankInfo";

        _goRulesPanel = transform.Find("dialog_lotteryTopic/content/subdialog_rule").gameObject;
        _labelRules = _goRulesPanel.transform.Find("Label").GetComponent<UILabel>();

        _goExchangePanel = transform.Find("dialog_lotteryTopic/content/subdialog_exchange").gameObject;
        _myLucyNum = _goExchangePanel.transform.Find("Label_luckyPointNum").GetComponent<UILabel>();
        _listExchange = _goExchangePanel.transform.Find("list_item").GetComponent<UIListView>();
        _listExchange.SetPrefabType<UITopicExchangeItem>("item_itemInfo");
        _listExchange.DefaultItemType = "item_itemInfo";

        _goSlider = transform.Find("dialog_lotteryTopic/content/subdialog_others/ScrollBar").gameObject;

        // Handlers are registered last because they capture widgets assigned above.
        _RegisterEvent();
    }    
    #region eventRegister
    private void _RegisterEvent()
    {
        // Each time the dialog opens, all four content panels are hidden and the tabs are reset to
        // CurrentTopic.
        _dlgTopic.EventDialogShow += delegate(MBDlgBase dlg) 
        {
            NGUITools.SetActive(_goTopicPanel, false);
            NGUITools.SetActive(_goPastTopicPanel, false);
            NGUITools.SetActive(_goExchangePanel, false);
            NGUITools.SetActive(_goRulesPanel, false);
            _InitCheckState();
        };
        // On hide, the exchange items are force-unloaded and the controller's IsReady is called.
        _dlgTopic.EventDialogHide += delegate(MBDlgBase dlg) { _listExchange.ForeUnloadAllItem(); _controller.IsReady(); };
        for (int i = 0; i < _chkTopic.Length; i++)
        {
            // Only the box being checked acts; the event fired for unchecking is ignored. The
            // selected index is found from the whole array, not from the closure variable i.
            UIEventListener.Get(_chkTopic[i].gameObject).onChecked += delegate (GameObject go, bool isChecked )
            {
                if (isChecked)
                {
                    int seleted = UIHelper.IndexOfCheckedBox(_chkTopic);
                    RefreshCheck(seleted);
                }
            };
        }
        // The bet panel is hidden first. It is shown again only if the time check fails and the
        // player is still on CurrentTopic when confirming the popup; otherwise the bet dialog
        // opens while the panel stays hidden.
        UIEventListener.Get(_btDoBet.gameObject).onClick = delegate(GameObject go)
            {
                NGUITools.SetActive(_goTopicBet, false);
                Metadata.TopicLotteryStringConfig config = TopicLottery.topicStrings;
                // Compares server time with the current term's buyEndTime. Once the buying window
                // has passed, the bet dialog is not opened.
                if (Game.Instance.CurrentTimeServer > TopicLottery.GetInstance().currentTerm.buyEndTime)
                {
                    PopupMessage msgData = SysMessageController.Popup(config.operTimeOutHint, PopupMessage.MessageBoxStyle.Default, true);
                    msgData.OnConfirm = delegate(MessageContext userdata)
                    {
                        if (_controller.SelectedIndex == (int)TopicLotteryState.CurrentTopic)
                            NGUITools.SetActive(_goTopicBet, true);
                    };
                    return;
                }
                OpenBetDlg();
            };
        // Hides the bet panel and passes the peep request to the controller.
        UIEventListener.Get(_btResultPeep.gameObject).onClick = delegate(GameObject go)
            {
                NGUITools.SetActive(_goTopicBet, false);
                _controller.ShowLotteryResult();
            };
    }
    #endregion
    void OnDestroy()
    {
        if (_controller != null)
        {
            // Unbinds so the controller no longer holds this destroyed root.
            _controller.BindLotteryRoot(null);
        }
    }
    #region dialog
    public void ShowTopicLottery(bool bshow)
    {
        if (null == _dlgTopic) return;
        // DoModal shows the dialog, which raises EventDialogShow and resets the tabs.
        if (bshow) _dlgTopic.DoModal();
        else _dlgTopic.Show(false);
    }

    public void OpenBetDlg()
    {
        if (null != _dlgBet)
            _dlgBet.DoModal();
    }

    public bool IsTopicLotteryOpen()
    {
        return _dlgTopic != null && _dlgTopic.IsShow();
    }
    #endregion

    /// <summary>
    /// Forces the CurrentTopic box on and every other box off, then selects that tab. Setting
    /// isChecked can raise the onChecked handlers, and RefreshCheck's equal-index guard keeps
    /// repeated calls for the same tab from doing anything.
    /// </summary>
    private void _InitCheckState()
    {
        if (_chkTopic == null) return;
        _chkTopic[(int)TopicLotteryState.CurrentTopic].isChecked = true;
        for (int i = (int)TopicLotteryState.CurrentTopic + 1; i < _chkTopic.Length; ++i)
        {
            _chkTopic[i].isChecked = false;
        }
        RefreshCheck((int)TopicLotteryState.CurrentTopic);
    }

    #region refresh
    /// <summary>
    /// Panel visibility only, chosen by the controller's SelectedIndex. CurrentTopic and LastTopic
    /// share one panel, and the scroll bar is shown only for the two list tabs. Any other index,
    /// such as -1, hides everything.
    /// </summary>
    public void UpdateTopicUI()
    {           
        switch ((TopicLotteryState)_controller.SelectedIndex)
        {
            case TopicLotteryState.CurrentTopic:
            case TopicLotteryState.LastTopic:
                NGUITools.SetActive(_goTopicPanel, true);
                NGUITools.SetActive(_goPastTopicPanel, false);
                NGUITools.SetActive(_goExchangePanel, false);
                NGUITools.SetActive(_goRulesPanel, false);
                NGUITools.SetActive(_goSlider, false);
                break;
            case TopicLotteryState.PastTopics:
                NGUITools.SetActive(_goTopicPanel, false);
                NGUITools.SetActive(_goPastTopicPanel, true);
                NGUITools.SetActive(_goExchangePanel, false);
                NGUITools.SetActive(_goRulesPanel, false);
                NGUITools.SetActive(_goSlider, true);
                break;
            case TopicLotteryState.Exchange:
                NGUITools.SetActive(_goTopicPanel, false);
                NGUITools.SetActive(_goPastTopicPanel, false);
                NGUITools.SetActive(_goExchangePanel, true);
                NGUITools.SetActive(_goRulesPanel, false);
                NGUITools.SetActive(_goSlider, true);
                break;
            case TopicLotteryState.Rules:
                NGUITools.SetActive(_goTopicPanel, false);
                NGUITools.SetActive(_goPastTopicPanel, false);
                NGUITools.SetActive(_goExchangePanel, false);
                NGUITools.SetActive(_goRulesPanel, true);
                NGUITools.SetActive(_goSlider, false);
                break;
            default:
                NGUITools.SetActive(_goTopicPanel, false);
                NGUITools.SetActive(_goPastTopicPanel, false);
                NGUITools.SetActive(_goExchangePanel, false);
                NGUITools.SetActive(_goRulesPanel, false);
                NGUITools.SetActive(_goSlider, false);
                break;
        }
    }

    /// <summary>
    /// Selecting the tab that is already stored returns at once, so neither panels nor requests are
    /// repeated. Otherwise every panel is hidden before the new index is stored.
    /// </summary>
    public void RefreshCheck( int seleted)
    {
        if (seleted == _controller.SelectedIndex)
            return;
        NGUITools.SetActive(_goTopicPanel, false);
        NGUITools.SetActive(_goPastTopicPanel, false);
        NGUITools.SetActive(_goExchangePanel, false);
        NGUITools.SetActive(_goRulesPanel, false);
        NGUITools.SetActive(_goSlider, false);
      
        _controller.SelectedIndex = seleted;        
        TopicLotteryState type = (TopicLotteryState)seleted;
        switch (type)
        {
            case TopicLotteryState.CurrentTopic:
                // When the lottery is closed, the index becomes -1, so Refresh hides all panels
                // and RefreshInfo fills nothing. Clicking CurrentTopic again is then not blocked
                // by the equal-index guard. The close hint pops up only when its text is not
                // empty.
                if (!TopicLottery.GetInstance().isOpen)
                {
                    _controller.SelectedIndex = -1;

                    Refresh();

                    if(!TopicLottery.topicStrings.closeHint.IsNullOrEmpty())
                        SysMessageController.Popup(TopicLottery.topicStrings.closeHint, PopupMessage.MessageBoxStyle.Default, true);
                    return;
                }
                // For CurrentTopic, LastTopic and PastTopics, only a request is sent here and
                // Refresh is not called, so the panels stay hidden until Refresh or RefreshInfo is
                // called elsewhere.
                BabyRequests.QuizTopCurGet();
                break;
            case TopicLotteryState.LastTopic:
                BabyRequests.QuizTopPreGet();
                break;
            case TopicLotteryState.PastTopics:
                Debug.Log("QuizTermListGet");                
                // The request carries the local player's id as roleid.
                ProtocolSender.SendProtocol(new QuizTermListGet() { roleid = LocalPlayer.GetInstance().GetId() });
                break;
            case TopicLotteryState.Exchange:
                // Exchange and Rules need no request: their data comes from the local player and
                // the TopicLottery config, so they refresh at once.
                Refresh();
                break;
            case TopicLotteryState.Rules:
                Refresh();
                break;
            default:
                // Any index outside the five tabs resets the tabs, which re-enters this method
                // with CurrentTopic.
                _InitCheckState();
                break;
        }
        
        Debug.Log("~~~~~~~~~~~~~~~~RefreshCheck : " + type);
    }

    /// <summary>
    /// UpdateTopicUI must run first so that the detail setters below can hide sub-panels it has
    /// just shown.
    /// </summary>
    public void Refresh()
    {
        UpdateTopicUI();

        RefreshInfo();
    }

    public void RefreshInfo()
    {
        // Any index without a case here, such as -1, leaves the widgets as they are.
        TopicLotteryState type = (TopicLotteryState)_controller.SelectedIndex;
        switch (type)
        {
            case TopicLotteryState.CurrentTopic:
                SetTopicInfo(true);
                break;
            case TopicLotteryState.LastTopic:
                SetTopicInfo(false);
                break;
            case TopicLotteryState.PastTopics:
                ReloadPastTopic();
                break;
            case TopicLotteryState.Exchange:
                ReloadExchange();
                break;
            case TopicLotteryState.Rules:
                _labelRules.text = TopicLottery.topicConfig.Rules;
                break;
        }
    }

    ///<summary>
    ///本期 上期
    ///</summary>
    public void SetTopicInfo(bool isOn)
    {
        // isOn picks the term: true reads currentTerm and shows the betting and own-stake widgets,
        // while false reads latestTerm and shows the winner area instead.
        NGUITools.SetActive(_goTopicCommon, true);
        TopicLottery.TopicTermState topicData;
        if (isOn)
        {
            NGUITools.SetActive(_goTopicBet, true);
            NGUITools.SetActive(_goTopicWinner, false);
            NGUITools.SetActive(_goMyBetText, true);
            NGUITools.SetActive(_goOppoMyBet, true);
            NGUITools.SetActive(_goPropMyBet, true);
            topicData = TopicLottery.GetInstance().currentTerm;
        }
        else
        {
            NGUITools.SetActive(_goTopicBet, false);
            NGUITools.SetActive(_goTopicWinner, true);
            NGUITools.SetActive(_goMyBetText, false);
            NGUITools.SetActive(_goOppoMyBet, false);
            NGUITools.SetActive(_goPropMyBet, false);
            topicData = TopicLottery.GetInstance().latestTerm;
        }
        // A termId below 1 is treated as no term, and the whole topic panel is hidden.
        if (topicData.termId < 1)
        {
            NGUITools.SetActive(_goTopicPanel, false);
            return;
        }

        SetTopicCommon(topicData, isOn);
        // Both sub-panels are hidden after SetTopicCommon, and the setters below show the relevant
        // one again. SetBetInfo always shows the bet panel, while SetWinnerInfo shows the winner
        // panel only when a winner is present.
        NGUITools.SetActive(_goTopicBet, false);
        NGUITools.SetActive(_goTopicWinner, false);
        if (isOn)
            SetBetInfo(topicData);
        else
            SetWinnerInfo(topicData);
    }

    private void SetTopicCommon(TopicLottery.TopicTermState topicInfo, bool isOn)
    {
        // The display texts come from the metadata serial found by term id; if none is found, the
        // topic panel is hidden and no labels are written.
        Metadata.TopicLotterySerials topicSerial = TopicLottery.GetInstance().FindSerialByIssue(topicInfo.termId);
        if (topicSerial == null)
        {
            NGUITools.SetActive(_goTopicPanel, false);
            return;
        }

        // The issue number is formatted with the configured issueFormat, then put after the
        // current or previous label in red, using the [FF0000] colour tag.
        string issue = string.Format(TopicLottery.topicStrings.issueFormat, topicSerial.issue);
        if (isOn)
            _labelTitleText.text = string.Format("{0}:[FF0000]{1}", TopicLottery.topicStrings.curTopicText, issue);
        else
            _labelTitleText.text = string.Format("{0}:[FF0000]{1}", TopicLottery.topicStrings.lastTopicText, issue);

        _labelTitleContent.text = string.Format("[FF0000]{0}", topicSerial.title); ;
        _labelOppoContent.text = topicSerial.oppoIdea;
        _labelPropContent.text = topicSerial.propIdea;
        SetTotalBetNumAndPercent(topicInfo.primaryVotes, topicInfo.secondVotes, isOn);
        if (!isOn)
        {
            NGUITools.SetActive(_goMyBetText, false);
            NGUITools.SetActive(_goOppoMyBet, false);
            NGUITools.SetActive(_goPropMyBet, false);
        }                        
        else
        {
            NGUITools.SetActive(_goMyBetText, true);
            NGUITools.SetActive(_goOppoMyBet, true);
            NGUITools.SetActive(_goPropMyBet, true);
            // The player's stakes are shown as vote counts times unitPrice; for example, 3 votes
            // at a unit price of 10 shows 30.
            _labelOppoMyBetNum.text = (topicInfo.minePrimaryVotes * TopicLottery.topicStrings.unitPrice).ToString();
            _labelpropMyBetNum.text = (topicInfo.mineSecondVotes * TopicLottery.topicStrings.unitPrice).ToString();
        }           
    }

    ///<summary>
    ///设置Percent和Number
    ///</summary>
    private void SetTotalBetNumAndPercent(int first, int second, bool isOn)
    {
        // When showing the current term with a SelectedRound of 0, the totals are hidden and the
        // peep button is shown. Its deadline is finishTime minus 600 seconds, formatted as month,
        // day, hour and minute through timeFormat.
        if (isOn && _controller.SelectedRound == 0)
        {
            NGUITools.SetActive(_goOppoPercent, false);
            NGUITools.SetActive(_goPropPercent, false);
            NGUITools.SetActive(_btResultPeep.gameObject, true);

            NGUITools.SetActive(_labelPeepDeadLine.gameObject, true);
            DateTime dt = TimeUtil.FromUnixSeconds(TopicLottery.GetInstance().currentTerm.finishTime - 600);
            string date = string.Format(TopicLottery.topicStrings.timeFormat, dt.Month, dt.Day, dt.Hour, dt.Minute);
            _labelPeepDeadLine.text = string.Format("[FF0000]{0}:{1}", TopicLottery.topicStrings.topicPeepLimitTime, date);

            return;
        }

        NGUITools.SetActive(_goOppoPercent, true);
        NGUITools.SetActive(_goPropPercent, true);
        NGUITools.SetActive(_btResultPeep.gameObject, false);
        // Totals are shown in price units, as vote count times unitPrice; the percentages below
        // use the raw vote counts.
        _labelOppoBetNum.text = (first * TopicLottery.topicStrings.unitPrice).ToString(); ;
        _labelPropBetNum.text = (second * TopicLottery.topicStrings.unitPrice).ToString(); ;
        // Percentages are truncated, and the second side takes the remainder so the two add up to
        // 100. For example, 1 and 2 votes give 33.3, shown as 33% and 67%. With no votes at all,
        // both sides show 0%.
        int totalBet = first + second;
        if ( totalBet != 0)
        {
            float percentFirst = first / (float)totalBet * 100;
            _labelOppoBetPercent.text = string.Format("{0}%", (int)percentFirst);
            _labelPropBetPercent.text = string.Format("{0}%", 100 - (int)percentFirst);
        }
        else
        {
            _labelOppoBetPercent.text = string.Format("{0}%", 0);
            _labelPropBetPercent.text = string.Format("{0}%", 0);
        }

        // Both win markers are cleared first, so at most one stays visible.
        NGUITools.SetActive(_sprtOppoWin.gameObject, false);
        NGUITools.SetActive(_sprtPropWin.gameObject, false);
        if (isOn)
        {
            NGUITools.SetActive(_labelPeepDeadLine.gameObject, true);
            // For the current term, SelectedRound is converted as Unix seconds to give the time
            // shown next to the peep progress text.
            DateTime dt = TimeUtil.FromUnixSeconds(_controller.SelectedRound);
            string date = string.Format(TopicLottery.topicStrings.timeFormat, dt.Month, dt.Day, dt.Hour, dt.Minute);
            _labelPeepDeadLine.text = string.Format("[FF0000]{0}:{1}", TopicLottery.topicStrings.curTopicPeepProgTime, date);
        }
        else
        {
            // For the previous term, the deadline is hidden and one marker is lit by comparing the
            // two vote counts; a tie goes to the first branch.
            NGUITools.SetActive(_labelPeepDeadLine.gameObject, false);
            if (first >= second)
                NGUITools.SetActive(_sprtPropWin.gameObject, true);
            else
                NGUITools.SetActive(_sprtOppoWin.gameObject, true);
        }
    }

    /// <summary>
    /// Shows the buy deadline and the draw time of the given term, both converted from Unix seconds
    /// and formatted through timeFormat in red.
    /// </summary>
    private void SetBetInfo(TopicLottery.TopicTermState topicInfo)
    {
        NGUITools.SetActive(_goTopicBet, true);
        DateTime dt = TimeUtil.FromUnixSeconds(topicInfo.buyEndTime);
        string date = string.Format(TopicLottery.topicStrings.timeFormat, dt.Month, dt.Day, dt.Hour, dt.Minute);
        _labelBuyDeadLine.text = string.Format("[FF0000]{0}", date);

        dt = TimeUtil.FromUnixSeconds(topicInfo.finishTime);
        date = string.Format(TopicLottery.topicStrings.timeFormat, dt.Month, dt.Day, dt.Hour, dt.Minute);
        _labelLotteryDeadLine.text = string.Format("[FF0000]{0}", date);
    }

    private void SetWinnerInfo(TopicLottery.TopicTermState topicInfo)
    {
        // With no winner, the winner panel stays hidden, as SetTopicInfo has already turned it
        // off.
        if (topicInfo.winner != null)
        {
            NGUITools.SetActive(_goTopicWinner, true);
            _labelWinnerName.text = topicInfo.winner.roleName;
            _labelWinNum.text = topicInfo.winner.bounsNum.ToString();
        }
    }     
    #region list
    /// <summary>
    /// Rebuilds the list from scratch. Walking quizHistory backwards puts its last entry at the
    /// top, and vote counts are converted to price units with unitPrice.
    /// </summary>
    private void ReloadPastTopic()
    {
        if (null != _listPastTopics)
        {
            _listPastTopics.RemoveAll();
            for (int i = TopicLottery.GetInstance().quizHistory.Count - 1; i >= 0; --i)
            {
                CQuizHistoryInfo historyInfo = TopicLottery.GetInstance().quizHistory[i];
                TopicLotteryData historyData = new TopicLotteryData()
                {
                    IssueId = historyInfo.term_id,
                    OppoBetCount = historyInfo.primary_votes * TopicLottery.topicStrings.unitPrice,
                    PropBetCount = historyInfo.second_votes * TopicLottery.topicStrings.unitPrice,
                };
                _listPastTopics.AddItem(historyData);
            }
            Debug.Log("Reload PastTopic : " + _listPastTopics.Length);
        }
    }

    private void ReloadExchange()
    {
        if (null != _listExchange)
        {
            // The lucky point total is shown before the list is rebuilt.
            int myLuckyNum = LocalPlayer.GetInstance().LuckyPoints();
            _myLucyNum.text = myLuckyNum.ToString();
            // Each current item's data is disposed before RemoveAll drops the items.
            foreach (ListItemProxy ite in (IEnumerable)_listExchange)
            {
                ite.GetItemData().Dispose();
            }
            _listExchange.RemoveAll();
            TopicExchangeData gainItem;
            // One entry per configured price. The picture depends on the player's gender: Female
            // uses femalItemId and every other value uses maleItemId. needPoint, exchangeId and
            // timeType are stored in index, ItemId and Quantity.
            foreach (Metadata.TopicLotteryPrice config in TopicLottery.topicConfig.prices)
            {
                gainItem = new TopicExchangeData();
                if (LocalPlayer.GetInstance().CurrentGender() == Metadata.Gender.Female)
                    gainItem.pictureId = config.femalItemId;
                else
                    gainItem.pictureId = config.maleItemId;
                gainItem.index = config.needPoint;
                gainItem.ItemId = config.exchangeId;
                gainItem.Quantity = config.timeType;
                _listExchange.AddItem<ItemPictureRangeTrigger>(gainItem);
            }            
        }
        Debug.Log("ReloadExchange :" + _listExchange.Length);
    }
    #endregion
    #endregion
}
