/*
 * Three dialog pieces built on the same list and dialog bases: a list row that shows one award
 * item, a dialog that fills a list with the current subchapter's awards, and an energy refill
 * dialog with a live countdown. Both dialogs look up the chapter controller in OnPostInit and
 * redraw from it in OnShowDialog, so OnPostInit has to run before any refresh. The energy dialog
 * also nudges the chapter and arena controllers after each full redraw. Its countdown is redrawn
 * about once a second from Update until it reaches zero.
 */
using UnityEngine;

using ActivityControllers;
using App.Layout;
using DanceGame;
using ListItems;


public class UIChapterShowAwardItem : UIListItemBase
{
    UILabel _labelLife;
    UILabel _labelName;
    UILabel _labelNumber;
    UISprite _itemColor_Sprite;
    GameObject _goNumber;
    UITexture _texture;
    /// <summary>
    /// Loader owned by this row; rows are rebound, so the previous loader is released each time a
    /// new one replaces it.
    /// </summary>
    TextureLoader _currentTexture = null;
    /// <summary>
    /// Caches all child widgets on first use; a null _labelLife is the only test, so all six are
    /// looked up together once.
    /// </summary>
    void FindCtrl()
    {
        if (_labelLife == null)
        {
            _labelLife = transform.Find("Label_timeLimit").GetComponent<UILabel>();
            _labelName = transform.Find("Label_itemName").GetComponent<UILabel>();
            _texture = transform.Find("Texture_itemIcon").GetComponent<UITexture>();
            _goNumber = transform.Find("ctrlgroup_itemNumber").gameObject;
            _labelNumber = ExtendedGameObject.GetComponentNull<UILabel>(transform, "ctrlgroup_itemNumber/Label_itemNumber");
            _itemColor_Sprite = transform.Find("Sprite_itemColor").GetComponent<UISprite>();
        }
    }

    protected override void OnUpdateItem(ListItemData data)
    {
        // Data of any other type leaves the row unchanged.
        AwardItemData3 sv = data as AwardItemData3;
        if (sv != null)
        {
            FindCtrl();
            _labelLife.text = sv.TimeLimitText;
            _labelName.text = sv.ItemName;

            // The new loader is created before the old one is released, and the readiness check
            // returns true only while this captured loader is still the row's current one, so the
            // callback can tell whether the row was rebound in the meantime.
            TextureLoader texture = new TextureLoader(sv.IconName);
            if (_currentTexture != null)
            {
                _currentTexture.Release();
            }
            _currentTexture = texture;
            _currentTexture.ApplyWhenReady(_texture, delegate()
            {
                return _currentTexture == texture;
            });

            // Counts of 0 or 1 hide the number group, but the label is still written, e.g. a count
            // of 3 shows "3".
            if (sv.ItemCount <= 1)
            {
                NGUITools.SetActive(_goNumber, false);
            }
            else
            {
                NGUITools.SetActive(_goNumber, true);
            }
            _labelNumber.text = sv.ItemCount.ToString();
            // NameColor is used as a key into the shop's colour-to-sprite map to pick the frame
            // sprite.
            string spriteName = Shop.mapFromColor2Sprite[sv.NameColor];
            _itemColor_Sprite.spriteName = spriteName;
        }
    }
}

public class UIChapterShowAwardDlg : MBDlgBase
{
    ChapterController _controller;
    UILabel _labelGameCoin;
    UILabel _labelExp;

    UILabel _labelChapterName;
    UIListView _listAward;

    protected override void OnPostInit()
    {
        _labelChapterName = GetDlgItem<UILabel>("Label_levelName");
        _listAward = GetDlgItem<UIListView>("list_levelAward");

        _listAward.SetPrefabType<UIChapterShowAwardItem>("item_levelAward");
        _listAward.DefaultItemType = "item_levelAward";

        _controller = UIControllerManager.GetUIController<ChapterController>("UIChapterController");
    }

    protected override void OnShowDialog()
    {
        RefreshDisplay();
    }

    /// <summary>
    /// Clears the list, then adds each award in the controller's order; an empty array leaves the
    /// list empty.
    /// </summary>
    public void RefreshDisplay()
    {
        _labelChapterName.text = _controller.GetSubchapterTitle();
        AwardItemData3[] reawrds = _controller.GetAwardItems();
        _listAward.RemoveAll();
        for (int ii = 0; ii < reawrds.Length; ii++)
        {
            _listAward.AddItem(reawrds[ii]);
        }
    }

}

public class UIEnergyFillDlg : MBDlgBase
{
    /// <summary>
    /// Stops the countdown in Update; RefreshTime sets it when zero seconds remain, and showing or
    /// restarting the dialog clears it.
    /// </summary>
    bool pause = false;
    UILabel _labelEnergyLeft;
    UILabel _labelTime;

    GameObject _goEnergyFull;
    GameObject _golabelTimeLeftHint;

    UISprite _spriteCashType;
    UILabel _labelMoney;

    ChapterController _controller;
    StarArenaController _arenaController;

    /// <summary>
    /// Seconds left until the next countdown redraw.
    /// </summary>
    float counter = 1.0f;

    protected override void OnPostInit()
    {
        _labelTime = GetDlgItem<UILabel>("Label_time");
        _golabelTimeLeftHint = GetDlgItem("Label_title1");
        _goEnergyFull = GetDlgItem("Label_full");
        _labelMoney = ExtendedGameObject.GetComponentNull<UILabel>(GetDlgItem("Button_refill"), "Label_price");
        _labelEnergyLeft = GetDlgItem<UILabel>("Label_energyLeft");
        _spriteCashType = ExtendedGameObject.GetComponentNull<UISprite>(GetDlgItem("Button_refill"), "Sprite (common_shopBag_sprite_a74)");

        _controller = UIControllerManager.GetUIController<ChapterController>("UIChapterController");
        _arenaController = UIControllerManager.GetUIController<StarArenaController>("UIStarArenaController");
        _RegisterEvent();
    }

    protected override void OnShowDialog()
    {
        pause = false;
        RefreshDisplay();
    }

    /// <summary>
    /// The redraw runs before pause is cleared, so the countdown resumes even if RefreshTime has
    /// just read zero; OnShowDialog clears it first, so there a zero keeps it paused.
    /// </summary>
    public void RefreshAndRestart()
    {
        RefreshDisplay();
        pause = false;
    }

    void _RegisterEvent()
    {
        // Clicking refill asks the chapter controller to add energy items and then hides the
        // dialog.
        UIEventListener.Get(GetDlgItem("Button_refill")).onClick = delegate(GameObject go) {
            if (_controller != null)
            {
                _controller.AddEnergyItems();
            }
            Show(false);
        };
    }

    void RefreshDisplay()
    {
        _labelEnergyLeft.text = "X" + _controller.GetRequiredCount().ToString();
        Metadata.MoneyType moneyType;
        int price;
        _controller.GetEnergyPrice(out price, out moneyType);
        _labelMoney.text = price.ToString();
        UIHelper.SetMoneyIcon(moneyType, _spriteCashType);

        RefreshTime();
        // The timer, hint and refill button are active only when the required count is below the
        // remaining energy; otherwise only the full label shows. E.g. required 2 and remaining 5
        // shows the timer.
        NGUITools.SetActive(_labelTime.gameObject, _controller.GetRequiredCount() < _controller.GetRemainingEnergy());
        NGUITools.SetActive(_goEnergyFull, _controller.GetRequiredCount() >= _controller.GetRemainingEnergy());
        NGUITools.SetActive(_golabelTimeLeftHint, _controller.GetRequiredCount() < _controller.GetRemainingEnergy());

        UIHelper.SetChildWidgetsEnabled(GetDlgItem("Button_refill"), _controller.GetRequiredCount() < _controller.GetRemainingEnergy(),
            new string[] { "Background", "Label", "Label_price", "Sprite (common_shopBag_sprite_a74)" });

        if(_controller != null)
        {
            _controller.NotifySubchapterInfoExternal();
        }
        if(_arenaController != null)
        {
            _arenaController.UpdateStarInfo();
        }
    }

    /// <summary>
    /// Splits the seconds into two-digit hours:minutes:seconds without wrapping the hours, e.g.
    /// 3725 gives 5 s, then 62 gives 2 min, leaving 1 h, so "01:02:05".
    /// </summary>
    void RefreshTime()
    {
        // update time
        long remainingTime = _controller.GetSecondsToNextHour(); // seconds

        if (remainingTime == 0)
            pause = true;

        long seconds = remainingTime % 60;
        remainingTime = remainingTime / 60;
        long minutes = remainingTime % 60;
        remainingTime = remainingTime / 60;

        _labelTime.text = remainingTime.ToString("D2") + ":" + minutes.ToString("D2") + ":" + seconds.ToString("D2");
    }

    /// <summary>
    /// Frame time is subtracted from counter, and on going negative the label is redrawn and
    /// counter reset to 1 rather than topped up, so the ticks drift slightly. While paused, counter
    /// keeps its value.
    /// </summary>
    void Update()
    {
        if (_controller != null && !pause)
        {
            counter -= Time.deltaTime;
            if (counter < 0.0f)
            {
                RefreshTime();
                counter = 1.0f;
            }
        }
    }
}
