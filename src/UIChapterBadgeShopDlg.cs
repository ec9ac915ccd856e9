/*
 * Shows the chapter badge shop: badge counts, a reward list for either normal or elite badges
 * chosen by two tab checkboxes, and a fetch button. ChapterShopController supplies the counts,
 * entries and next reward index and receives fetch requests. It gets this view in OnPostInit and
 * calls back through RefreshUI or UpdateUI. _RefreshDisplay rebuilds the list for the current tab,
 * while UpdateUI only redraws the existing items and moves the selection.
 */
using UnityEngine;
using System.Collections.Generic;
using ActivityControllers;
using Metadata;

public class UIChapterBadgeShopDlg : MBDlgBase {
    UICheckbox _checkElite;
    UICheckbox _checkNormal;
    UILabel _labelNormalBadge;
    UILabel _labelEliteBadge;
    UIListView _listAward;
    GameObject _button;
    ChapterShopController _controller;

    protected override void OnPostInit() {
        _labelNormalBadge = GetDlgItem<UILabel>("ctrlgroup_myMedals/Label_medalSmallAmount");
        _labelEliteBadge = GetDlgItem<UILabel>("ctrlgroup_myMedals/Label_medalBigAmount");
        _checkElite = GetDlgItem<UICheckbox>("Checkbox_goldenMedal");
        _checkNormal = GetDlgItem<UICheckbox>("Checkbox_blueMedal");
        _listAward = GetDlgItem<UIListView>("list_MedalAward");
        _listAward.SetPrefabType<UIChapterBadgeShopListItem>("item_medalAward");
        _listAward.DefaultItemType = "item_medalAward";
        _button = transform.Find("subdialog_medalShop/content/Button_getAward").gameObject;

        // Rebuilds only when a box becomes checked, so the box being unchecked in the same switch
        // does not trigger a second rebuild.
        _checkElite.onStateChange = (state) => { if (state) { _RefreshDisplay(); } };
        _checkNormal.onStateChange = (state) => { if (state) { _RefreshDisplay(); } };
        // Fetches a badge of the type of the tab currently checked.
        UIEventListener.Get(_button).onClick = (go) => {
            _controller.TryFetchBadge(_isCurrentElite ? SubChapterTemplate.BadgeType.Elite : SubChapterTemplate.BadgeType.Normal);
        };

        UIEventListener.Get(transform.Find("subdialog_medalShop/content/Button_close").gameObject).onClick = (go) => { Show(false); };

        _controller = UIControllerManager.GetUIController<ChapterShopController>("UIChapterShopController");
        _controller.SetView(this);
    }

    /// <summary>
    /// If the elite tab was left open, checking the normal box fires its state-change handler,
    /// which rebuilds the list; otherwise the list is rebuilt here directly.
    /// </summary>
    protected override void OnShowDialog() {
        if (_isCurrentElite) {
            _checkNormal.isChecked = true;
            _checkElite.Reset();
        } else {
            _RefreshDisplay();
            _checkNormal.Reset();
        }
    }

    public void RefreshUI() {
        _RefreshDisplay();
    }

    public void UpdateUI() {
        int normal, elite;
        _controller.GetBadgeCounts(out normal, out elite);
        _labelNormalBadge.text = "X" + normal.ToString();
        _labelEliteBadge.text = "X" + elite.ToString();

        for (int i = 0; i < _listAward.Length; ++i) {
            _listAward[i].Refresh();
        }

        // A negative next index selects the final entry.
        int selectIndex = _controller.NormalNextIndex();
        if (_isCurrentElite) {
            selectIndex = _controller.EliteNextIndex();
        }

        if (selectIndex < 0) {
            _listAward.CurrentSelectedItem = _listAward[_listAward.Length - 1];
        } else {

            _listAward.CurrentSelectedItem = _listAward[selectIndex];
        }

        // The button background and label are enabled only when the controller reports an
        // available badge of the current type.
        UIHelper.SetChildWidgetsEnabled(_button, _controller.HasAvailableBadge(_isCurrentElite), new string[] { "Background", "Label" });
    }

    void _RefreshDisplay() {
        int normal, elite;
        int index = 0;
        _controller.GetBadgeCounts(out normal, out elite);
        _labelNormalBadge.text = "X" + normal.ToString();
        _labelEliteBadge.text = "X" + elite.ToString();

        List<ChapterShopController.BadgeEntry> columns = _controller.NormalBadges();
        index = _controller.NormalNextIndex();

        if (_isCurrentElite) {
            columns = _controller.EliteBadges();
            index = _controller.EliteNextIndex();
        }

        // A negative next index selects the last entry, e.g. -1 with six entries gives 5. An empty
        // list gives -1, which the bounds check below skips.
        if (index < 0) {
            index = columns.Count - 1;
        }

        _listAward.RemoveAll();

        for (int i = 0; i < columns.Count; ++i) {
            _listAward.AddItem(columns[i]);
        }

        if (index >= 0 && index < _listAward.Length) {
            _listAward.CurrentSelectedItem = _listAward[index];
        }

        UIHelper.SetChildWidgetsEnabled(_button, _controller.HasAvailableBadge(_isCurrentElite), new string[] { "Background", "Label" });

    }

    /// <summary>
    /// False until the elite box exists and is checked, so the normal tab is the default.
    /// </summary>
    bool _isCurrentElite {
        get { return _checkElite != null && _checkElite.isChecked; }
    }
}
