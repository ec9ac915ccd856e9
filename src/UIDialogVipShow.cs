/*
 * Shows the player's VIP progress and a list of privileges per level. OnPostInit gets the
 * VipController, binds widgets and fills the list, then wires the buttons. OnShowDialog highlights
 * the row for the current level and calls UpdateInfo. UpdateInfo reads the point total and level
 * from LocalPlayer and the thresholds from VIPConfig. List row i holds level i + 1, so indexes and
 * levels differ by one throughout.
 */
using Gameplay;
using ListItems;
using UnityEngine;

class UIDialogVipShow : MBDlgBase
{
    public const string DialogName = "dialog_vipShow";

    private VipController _controller;
    private Metadata.VIPConfig _vipConfig = Metadata.Config.Item<Metadata.VIPConfig>();
    private Metadata.VIPString _vipString = Metadata.Config.Item<Metadata.VIPString>();
    /// <summary>
    /// Divisor applied to the missing points in UpdateInfo before rounding up.
    /// </summary>
    private float _cashFactor = Metadata.Config.Item<Metadata.PlayerConfig>().cashFactor;

    private UIDynamicListView listDynamic_vipPrivileges;
    private UISlider Progress_Bar_vipLv;
    private UISprite Sprite_vipLv;
    private UIImageButton Button_back;
    private UIImageButton Button_left;
    private UIImageButton Button_right;
    private UIImageButton Button_recharge;
    private UIImageButton Button_vipSetting;
    private UILabel Label;
    private UILabel Label_vipNow;
    private UILabel Label_vipTotal;

    private GameObject Ctrl_vipSetting;

    protected override void OnPostInit()
    {
        _controller = UIControllerManager.GetUIController<VipController>("UIVIPController");
        // Widgets must be bound before _RegisterEvent, whose handlers attach to these buttons.
        _InitUIComponent();
        _RegisterEvent();
    }

    private void _InitUIComponent()
    {
        listDynamic_vipPrivileges = this.GetDlgItem<UIDynamicListView>("listDynamic_vipPrivileges");

        listDynamic_vipPrivileges.DefaultItemType = "item_privilege";
        listDynamic_vipPrivileges.SetPrefabType<UIVipShowItem>("item_privilege");
        // Starts at 1, so entry 0 of privilegePerLevel gets no row; with a length of 6, rows 0 to
        // 4 hold levels 1 to 5.
        for (int iPrv = 1; iPrv < _vipString.privilegePerLevel.Length; ++iPrv)
        {
            listDynamic_vipPrivileges.AddItem(new VipLevelItemData(iPrv));
        }
        Progress_Bar_vipLv = this.GetDlgItem<UISlider>("Progress Bar_vipLv");
        Sprite_vipLv = this.GetDlgItem<UISprite>("Sprite_vipLv");
        Button_back = this.GetDlgItem<UIImageButton>("Button_back");
        Button_left = this.GetDlgItem<UIImageButton>("Button_left");
        Button_right = this.GetDlgItem<UIImageButton>("Button_right");
        Button_recharge = this.GetDlgItem<UIImageButton>("Button_recharge");
        Button_vipSetting = this.GetChildComponent<UIImageButton>("Button_vipSetting");
        Label = this.GetDlgItem<UILabel>("Label");
        Label_vipNow = this.GetDlgItem<UILabel>("Label_vipNow");
        Label_vipTotal = this.GetDlgItem<UILabel>("Label_vipTotal");
        Ctrl_vipSetting = transform.Find("subdialog_vipShow/ctrlgroup_vipSetting").gameObject;
    }

    private void _RegisterEvent()
    {
        UIEventListener.Get(Button_back.gameObject).onClick += (GameObject g) =>
        {
            Show(false);
        };
        UIEventListener.Get(Button_left.gameObject).onClick += (GameObject g) =>
        {
            // Moves the selection one row and stops at the first row; nothing happens when no row
            // is selected.
            if (listDynamic_vipPrivileges.CurrentSelectedItem != null)
            {
                int index = listDynamic_vipPrivileges.CurrentSelectedItem.GetItemIndex();
                if (index > 0)
                {
                    listDynamic_vipPrivileges.CurrentSelectedItem = listDynamic_vipPrivileges[index - 1];
                }
            }
        };
        UIEventListener.Get(Button_right.gameObject).onClick += (GameObject g) =>
        {
            if (listDynamic_vipPrivileges.CurrentSelectedItem != null)
            {
                int index = listDynamic_vipPrivileges.CurrentSelectedItem.GetItemIndex();
                // Stops at the last row, Length - 1.
                if (index < listDynamic_vipPrivileges.Length - 1)
                {
                    listDynamic_vipPrivileges.CurrentSelectedItem = listDynamic_vipPrivileges[index + 1];
                }
            }
        };
        UIEventListener.Get(Button_recharge.gameObject).onClick += (GameObject g) =>
        {
            RechargeController mgr = UIControllerManager.GetUIController<RechargeController>("UIRechargeController");
            // Calls Name on the recharge controller only when the manager returns one.
            if (mgr != null)
            {
                mgr.Name();
            }
        };
        UIEventListener.Get(Button_vipSetting.gameObject).onClick += (GameObject g) =>
        {
            _controller.StartRoutine();
        };
    }

    protected override void OnShowDialog()
    {
        // Removes the first highlight until none remain; the loop relies on each removal shrinking
        // HighlightItems.
        while (listDynamic_vipPrivileges.HighlightItems.Length > 0)
        {
            listDynamic_vipPrivileges.RemoveHighLightItem(listDynamic_vipPrivileges.HighlightItems[0]);
        }
        // Level 0 still highlights row 0; any other level highlights row VipLevel - 1, which holds
        // that level, so level 3 gives row 2.
        listDynamic_vipPrivileges.AddHighLightItem(listDynamic_vipPrivileges[LocalPlayer.GetInstance().VipLevel() == 0 ? 0 : LocalPlayer.GetInstance().VipLevel() - 1]);
        listDynamic_vipPrivileges.OnControlOver();

        UpdateInfo();
    }

    public void UpdateInfo()
    {
        // The point total comes from SavedRoomId, cast to int.
        int point = (int)LocalPlayer.GetInstance().SavedRoomId();
        Debug.Log("HostPlayer.Instance.VIPPoint = " + LocalPlayer.GetInstance().SavedRoomId());
        Debug.Log("_cashFactor = " + _cashFactor);
        int upPoint;
        // At the top configured level there is no next threshold, so the current level's
        // levelup_point is the target and the hint is rechargeHint3.
        if (LocalPlayer.GetInstance().VipLevel() >= this._vipConfig.vips.Length - 1)
        {
            upPoint = this._vipConfig.vips[LocalPlayer.GetInstance().VipLevel()].levelup_point;
            Label.text = this._vipString.rechargeHint3;
        }
        else
        {
            upPoint = this._vipConfig.vips[LocalPlayer.GetInstance().VipLevel() + 1].levelup_point;
            // Divides the missing points by _cashFactor and rounds up: with 1000 needed, 250 held
            // and factor 10 the result is 75. That number is shown between rechargeHint1 and
            // rechargeHint2, followed by the next level.
            int point2 = (int)Mathf.Ceil((upPoint - point) / this._cashFactor);
            this.Label.text = this._vipString.rechargeHint1 + point2 + this._vipString.rechargeHint2 + (1 + LocalPlayer.GetInstance().VipLevel());
        }

        Label_vipNow.text = point.ToString();
        Label_vipTotal.text = upPoint.ToString();
        // Float division so the bar fills in proportion; 250 of 1000 gives 0.25.
        Progress_Bar_vipLv.sliderValue = (float)point / upPoint;
        Sprite_vipLv.spriteName = "common_vip_sprite_a" + LocalPlayer.GetInstance().VipLevel();
        // The settings button and its group are available only above level 0.
        Button_vipSetting.isEnabled = LocalPlayer.GetInstance().VipLevel() > 0;
        Ctrl_vipSetting.SetActive(LocalPlayer.GetInstance().VipLevel() > 0);

        // Refreshes rows 0 to VipLevel - 1, which hold levels 1 to VipLevel.
        for (int i = 0; i < LocalPlayer.GetInstance().VipLevel(); i++)
        {
            listDynamic_vipPrivileges[i].RefreshItemUI();
        }
    }
}
