/*
 * Shows the recharge dialog with seven fixed amounts. The text of the _moneyAmount input is the
 * single store of the chosen amount. CurrentMoneyAmount parses that text, and setting it rewrites
 * the text and redraws every row; each row checks its box when its Amount equals the parsed value.
 * A row's checkbox sets the amount and description on the root. Confirm sends the amount in
 * hundredths to RechargeController.RequestPurchase, and hiding the dialog calls the controller's
 * StartRoutine.
 */
using System;
using ListItems;
using UnityEngine;
using App.Layout;
using DanceGame;

public class UIRechargeMoneyItem : UIListItemBase {
    UILabel _labelRMB;
    UILabel _labelR;
    UICheckbox _check;
    UITexture _texture;
    TextureLoader _moneyicon;

    public UIRechargeMoneyItem() {
    }

    /// <summary>
    /// Looks up the child controls on first use; a null _labelR means they have not been found yet.
    /// </summary>
    void _FindCtrl() {
        if(_labelR == null) {
            _labelR = transform.Find("Label_r").GetComponent<UILabel>();
            _labelRMB = transform.Find("Label_RMB").GetComponent<UILabel>();
            _check = transform.Find("Checkbox").GetComponent<UICheckbox>();
            _texture = transform.GetComponentNull<UITexture>("Texture");

            UIEventListener.Get(_check.gameObject).onClick = OnClickCheck;
        }
    }

    /// <summary>
    /// Reaches the root through the list's Controller, which UIRechargeRoot.OnPostInit sets.
    /// Setting the amount redraws all rows, so the clicked row becomes the checked one.
    /// </summary>
    void OnClickCheck(GameObject go) {
        RechargeOption p = Proxy.GetItemData() as RechargeOption;
        if(p != null) {
            UIRechargeRoot root = Parent.Controller as UIRechargeRoot;
            root.CurrentMoneyAmount = p.Amount;
            root.CurrentDesc = p.Description;
        }
    }

    /// <summary>
    /// Releases the last icon held when the item is finalized.
    /// </summary>
    ~UIRechargeMoneyItem() {
        if(_moneyicon != null)
            _moneyicon.Release();
    }

    /// <summary>
    /// Example for the 6.0 entry: _labelR shows 600, _labelRMB shows 34, and the icon is fetched
    /// for 600. The previous icon is released before the new one is kept.
    /// </summary>
    protected override void OnUpdateItem(ListItemData d) {
        _FindCtrl();
        RechargeOption p = d as RechargeOption;
        if(p != null) {
            UIRechargeRoot root = Parent.Controller as UIRechargeRoot;
            // Compares floats exactly against the parsed input text, so an amount that matches no
            // entry leaves every box unchecked.
            if(root.CurrentMoneyAmount == p.Amount)
                _check.isChecked = true;
            else
                _check.Reset();

            if(p.Description == null)
                _labelRMB.text = p.Amount.ToString();
            else
                _labelRMB.text = p.Description.Value.ToString();
            _labelR.text = (p.Amount * 100).ToString();

            TextureLoader icon = CurrencyFormatter.GetRechargeIcon((long)(p.Amount * 100));
            if(_moneyicon != null)
                _moneyicon.Release();
            _moneyicon = icon;

            // The new icon is stored in _moneyicon, so the next refresh releases it.
            icon.ApplyWhenReady(_texture, () => true);
        }
    }
}

public class UIRechargeRoot : MBRootBase {
    private MBDlgBase _dlg;
    private UIListView _moneyList;
    private UIInput _moneyAmount;
    private UILabel _labelHint;
    private RechargeController _controller;

    /// <summary>
    /// Each time the dialog hides, the controller's StartRoutine runs if the controller is bound.
    /// </summary>
    protected override void OnPreInit() {
        _dlg = this.CreateDialog<MBDlgBase>("dialog_recharge").GetComponent<MBDlgBase>();
        _dlg.EventDialogHide = (MBDlgBase dlg) => {
            if(_controller != null) {
                _controller.StartRoutine();
            }
        };
    }

    protected override void OnPostInit() {
        _labelHint = _dlg.GetDlgItem<UILabel>("Label_rechargeMessage");
        _moneyList = _dlg.GetDlgItem<UIListView>("list_money");
        _moneyList.SetPrefabType<UIRechargeMoneyItem>("item_money");
        _moneyList.DefaultItemType = "item_money";
        _moneyList.Controller = this;

        // Order matters: the first entry becomes the default amount when the dialog shows with
        // nothing chosen.
        _moneyList.AddItem(new RechargeOption() { Amount = 6.0F, Description = new RechargeDescription() { Value = 34, ProductId = "th.in.zentanix.touch.gd6" } });
        _moneyList.AddItem(new RechargeOption() { Amount = 30.0F, Description = new RechargeDescription() { Value = 170, ProductId = "th.in.zentanix.touch.gd30" } });
        _moneyList.AddItem(new RechargeOption() { Amount = 60.0F, Description = new RechargeDescription() { Value = 340, ProductId = "th.in.zentanix.touch.gd60" } });
        _moneyList.AddItem(new RechargeOption() { Amount = 120.0F, Description = new RechargeDescription() { Value = 680, ProductId = "th.in.zentanix.touch.gd120" } });
        _moneyList.AddItem(new RechargeOption() { Amount = 180.0F, Description = new RechargeDescription() { Value = 1020, ProductId = "th.in.zentanix.touch.gd180" } });
        _moneyList.AddItem(new RechargeOption() { Amount = 300.0F, Description = new RechargeDescription() { Value = 1700, ProductId = "th.in.zentanix.touch.gd300" } });
        _moneyList.AddItem(new RechargeOption() { Amount = 480.0F, Description = new RechargeDescription() { Value = 2720, ProductId = "th.in.zentanix.touch.gd480" } });

        _moneyAmount = _dlg.GetDlgItem<UIInput>("Input");
        UIEventListener.Get(_moneyAmount.gameObject).onInput = OnEditInput;

        _dlg.GetEventHandler("Button_confirm").onClick = OnConfirm;
        _dlg.EventDialogShow = (MBDlgBase g) => {
            NGUITools.SetActive(_moneyAmount.gameObject, false);
            NGUITools.SetActive(_dlg.GetDlgItem<UILabel>("Label").gameObject, false);

            // A zero or non-numeric input text counts as no choice, and the first entry, 6.0 with
            // value 34, is selected.
            if(0.0F == CurrentMoneyAmount) {
                CurrentMoneyAmount = ((RechargeOption)_moneyList[0].GetItemData()).Amount;
                CurrentDesc = ((RechargeOption)_moneyList[0].GetItemData()).Description;
            }
        };

        _controller = UIControllerManager.GetUIController<RechargeController>("UIRechargeController");
        _controller.Bind(this);
    }

    public bool IsShow() {
        return _dlg.IsShow();
    }

    /// <summary>
    /// Shows the dialog modally. The hint label appears only when the controller's IsReady returns
    /// a non-empty string.
    /// </summary>
    public void Show(bool bShow) {
        if(bShow)
            _dlg.DoModal();
        else
            _dlg.Show(false);
        if(bShow) {
            string hint = _controller.IsReady();
            NGUITools.SetActive(_labelHint.gameObject, string.IsNullOrEmpty(hint) == false);
            _labelHint.text = hint;
        }
    }

    void OnEditInput(GameObject go, string text) {
        UpdateList();
    }

    /// <summary>
    /// Sends the amount in hundredths, adding 0.5 before the int cast so that a product slightly
    /// below a whole number is not cut down by one; 6.0 is sent as 600. A zero amount, which
    /// includes non-numeric text, sends nothing.
    /// </summary>
    void OnConfirm(GameObject go) {
        float moneyAmount = CurrentMoneyAmount;
        if(moneyAmount > 0.0F) {
            _controller.RequestPurchase(((int)((moneyAmount * 100) + 0.5F)));
        }
    }

    public RechargeDescription CurrentDesc {
        get;
        set;
    }

    /// <summary>
    /// The getter returns 0 when IsNumber rejects the text, and otherwise Single.Parse of it. The
    /// setter writes the value's text and redraws every row so the checkboxes follow.
    /// </summary>
    public float CurrentMoneyAmount {
        get {
            string text = _moneyAmount.text;
            if(text.IsNumber() == false)
                return 0.0F;
            return Single.Parse(text);
        }
        set {
            _moneyAmount.text = value.ToString();
            UpdateList();
        }
    }

    /// <summary>
    /// Called after every input edit and every change of the amount.
    /// </summary>
    void UpdateList() {
        for(int i = 0; i < _moneyList.Length; i++) {
            _moneyList[i].RefreshItemUI();
        }
    }
}
