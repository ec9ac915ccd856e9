/*
 * Keeps a whole number in step with a text input, with buttons that raise and lower it, an
 * optional upper limit and a callback on each change. UITopicBet uses it to pick a bet amount for
 * the current lottery term. The helper reacts to button clicks and also polls the input text every
 * frame, so typed values are clamped too. On confirmation the dialog checks the buy deadline, then
 * the single-bet limit, then the total limit. It then sends the bet with the side taken from the
 * clicked button and closes only when the bet is sent.
 */
using Metadata;
using System;
using UnityEngine;
using Activities;
using DanceGame;
using Gameplay;
using ListItems;

class MBInputNumHelper : MonoBehaviour
{
    /// <summary>
    /// Text seen by the last handled Update; a difference from it marks the input as edited.
    /// </summary>
    private string _inputLast;
    /// <summary>
    /// Upper limit: a value above 0 clamps, 0 means no limit, and a value below 0 pins the number
    /// at 0.
    /// </summary>
    private int _max;
    /// <summary>
    /// Step used by the buttons; Clear sets it to 1.
    /// </summary>
    private int _delta;
    private int _currentNum;
    private UIInput _inputNum;

    private Action<int> _onNumChanged;

    void OnEnable()
    {
        if (_inputNum == null)
            return;
        if (_inputNum.label == null)
        {
            StartCoroutine(_WaitForInputInit());
            return;
        }
    }

    System.Collections.IEnumerator _WaitForInputInit()
    {
        while (_inputNum.label == null)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Init must run before SetNum, SetMaxCount or Clear, because they all write to the input.
    /// </summary>
    public void Init(UIInput input, GameObject down, GameObject up, Action<int> onNumChanged)
    {
        Init(input, down, up);
        this._onNumChanged = onNumChanged;
    }

    public void Init(UIInput input, GameObject down, GameObject up)
    {
        _inputNum = input;
        // Returning '\0' drops the typed character, so only digits reach the text.
        _inputNum.validator += delegate (string text, char c)
        {
            if (char.IsDigit(c))
            {
                return c;
            }
            return '\0';
        };

        if (down != null)
            UIEventListener.Get(down).onClick += _OnClick_Down;
        if (up != null)
            UIEventListener.Get(up).onClick += _OnClick_Up;

        // Starts at 0 and notifies the callback. _inputLast is left as it was, so the next Update
        // also handles the "0" text.
        Clear();
    }

    /// <summary>
    /// Lowering the limit below the current value clamps it, e.g. current 30 with max 20 becomes
    /// 20; SetNum itself never clamps.
    /// </summary>
    public void SetMaxCount(int max)
    {
        _max = max;
        if (max > 0)
        {
            if (this._currentNum > max)
            {
                SetNum(max);
            }
            return;
        }
        if (max < 0)
        {
            SetNum(0);
        }
    }

    public void SetNum(int num)
    {
        _currentNum = num;
        _inputNum.text = num.ToString();
        if (_onNumChanged != null)
            _onNumChanged(num);
    }

    public void Clear()
    {
        _delta = 1;

        _currentNum = 0;
        _inputNum.text = "0";
        if (_onNumChanged != null)
            _onNumChanged(0);
    }

    public int GetInputNum()
    {
        return _currentNum;
    }

    void Update()
    {
        if (null != _inputNum)
        {
            string text = _inputNum.text;
            if (_inputLast != text)
            {
                // A failed parse leaves 0. Empty text skips the first branch, so the callback
                // receives 0 while the box stays empty.
                int.TryParse(text, out _currentNum);

                if (String.IsNullOrEmpty(text) == false && _currentNum <= 0 && _max >= 0)
                {
                    _currentNum = 0;
                    _inputNum.text = _currentNum.ToString();
                }
                else if (_max > 0 && _currentNum > _max)
                {
                    // Example with max 50: typing "80" gives 50, the text "50" and a callback with
                    // 50.
                    _currentNum = _max;
                    _inputNum.text = _max.ToString();
                }
                else if (_max < 0)
                {
                    // Returns without recording _inputLast or notifying, so while the limit is
                    // negative the text is held at "0" and no callback fires.
                    _inputNum.text = "0";
                    return;
                }

                _inputLast = _inputNum.text;
                if (_onNumChanged != null)
                    _onNumChanged(_currentNum);
            }
        }
    }

    private void _OnClick_Up(GameObject go)
    {
        // No clamp is applied when _max is 0 or less.
        _currentNum += _delta;
        if (_max > 0 && _currentNum > _max)
        {
            _currentNum = _max;
        }

        _inputNum.text = _currentNum.ToString();
        if (_onNumChanged != null)
            _onNumChanged(_currentNum);
    }

    private void _OnClick_Down(GameObject go)
    {
        // Steps down only when the result stays above 0, so with a step of 1 the button stops at 1
        // and a click at 1 does nothing.
        if (_currentNum > _delta)
        {
            _currentNum -= _delta;
            _inputNum.text = _currentNum.ToString();
            if (_onNumChanged != null)
                _onNumChanged(_currentNum);
        }
    }
}

public class UITopicBet : MBDlgBase
{
    private int _betNum = 0;
    private MBInputNumHelper _input;
    private UIInput _InputNum;
    private GameObject _addNum;
    private GameObject _minusNum;

    private UIImageButton _betOppo;

    private UIImageButton _betProp;

    private UIImageButton _close;

    private UILabel _labelCashNeeded;

    private UILabel _labelCashOwn;




    protected override void OnPostInit()
    {

        _InitUIComponent();
        _RegisterEvent();
    }


    void _InitUIComponent()
    {
        MBDlgBase dlg = GetComponent<MBDlgBase>();
        if (dlg != null)
        {
            // The helper is added at runtime, so the dialog object needs no such component
            // beforehand.
            _input = base.gameObject.AddComponent<MBInputNumHelper>();
            _InputNum = dlg.GetDlgItem<UIInput>("ctrlgroup_quickBuyItem/Input");
            _addNum = dlg.GetDlgItem("ctrlgroup_quickBuyItem/Button_add");
            _minusNum = dlg.GetDlgItem("ctrlgroup_quickBuyItem/Button_minus");

            _betOppo = transform.Find("subdialog_button/Button_buy").GetComponent<UIImageButton>();
            _betProp = transform.Find("subdialog_button/button_cancel").GetComponent<UIImageButton>();

            _labelCashNeeded = transform.Find("subdialog_Coin/subdialog_R_goldenNeed/Label_coinNeed_RGolden_value").GetComponent<UILabel>();
            _labelCashOwn = transform.Find("subdialog_Coin/subdialog_R_mygolden/Label_coinNeed_RGolden_value").GetComponent<UILabel>();

            _close = transform.Find("subdialog_background/Button_cancel").GetComponent<UIImageButton>();

            // Init runs before SetMaxCount, since SetMaxCount can call SetNum, which writes the
            // input text.
            _input.Init(_InputNum, _minusNum, _addNum, _OnInputChanged);
            _input.SetMaxCount(Activities.TopicLottery.topicStrings.maxTotalBetNum);
        }
    }

    void _RegisterEvent()
    {
        UIEventListener.Get(_close.gameObject).onClick = (GameObject go) =>
        {
            this.Show(false);
        };
        // Both buttons share OnClick_OK; the bet's side comes from comparing the clicked object's
        // name with _betOppo's name.
        UIEventListener.Get(_betOppo.gameObject).onClick = this.OnClick_OK;
        UIEventListener.Get(_betProp.gameObject).onClick = this.OnClick_OK;

        EventDialogShow += delegate (MBDlgBase dlg) { Refresh(); };
        // On hide, calls RefreshLottery on the lottery controller when the controller exists and
        // its Name() returns true.
        EventDialogHide += delegate (MBDlgBase dlg) 
        { 
            var ucTopicLottery = UIControllerManager.GetUIController<ListItems.TopicLotteryController>("UITopicLotteryController");
            if (ucTopicLottery != null)
            {
                if (ucTopicLottery.Name())
                    ucTopicLottery.RefreshLottery();  
            }
        };
    }

    private void _OnInputChanged(int num)
    {
        _betNum = num;

        // Each unit costs 100, so a bet of 3 shows 300.
        _labelCashNeeded.text = (_betNum * 100).ToString();
    }

    private void OnClick_OK(GameObject go)
    {
        Debug.Log("~~~~~~~~~~~~~~~~~~~Bet Num : " + _betNum);

        // Each failed check pops a hint and returns with the dialog still open.
        var currentTopicLottery = Activities.TopicLottery.GetInstance().currentTerm;
        var lotteryConfig = Activities.TopicLottery.topicStrings;

        //超过截止时间
        if (Game.Instance.CurrentTimeServer > currentTopicLottery.buyEndTime)
        {
            ListItems.SysMessageController.Popup(lotteryConfig.operTimeOutHint, ListItems.PopupMessage.MessageBoxStyle.Default, true);
            return;
        }

        //单笔投注超额
        if (_betNum > lotteryConfig.maxBetNum)
        {
            ListItems.SysMessageController.Popup(string.Format(lotteryConfig.betLimitHint, lotteryConfig.maxBetNum), ListItems.PopupMessage.MessageBoxStyle.Default, true);
            return;
        }

        //总投注额超过最大限额
        int currentTotal = currentTopicLottery.minePrimaryVotes + currentTopicLottery.mineSecondVotes;
        // Counts votes already placed on both sides. Example: 10 + 5 placed, a limit of 20 and a
        // bet of 8 give 23, so the hint reports 5 left.
        if (currentTotal + _betNum > lotteryConfig.maxTotalBetNum)
        {
            ListItems.SysMessageController.Popup(string.Format(lotteryConfig.betLeftHint, lotteryConfig.maxTotalBetNum - currentTotal), ListItems.PopupMessage.MessageBoxStyle.Default, true);
            return;
        }

        //投注
        BabyRequests.PlaceBet(currentTopicLottery.termId, _betNum, go.name == _betOppo.gameObject.name);

        // Hidden only after the bet request has been sent.
        Show(false);
    }

    /// <summary>
    /// Runs on every show, so the owned amount reflects the player's money at that moment.
    /// </summary>
    void Refresh()
    {
        _labelCashNeeded.text = (_betNum * 100).ToString();

        _labelCashOwn.text = LocalPlayer.GetInstance().RMoney().ToString();
    }
}
