/*
 * Drives one entry of the feeding list: it shows the item and reports checkbox changes to
 * BabyInfoController's selection. For Cradle and Infant babies, Update also refreshes the
 * remaining daily feeds and the cooldown countdown about once per second. The owning UIBabyFeed,
 * reached through the list's controller, receives the remaining count, the use-button state and
 * clear-cooldown clicks. Each entry runs its own refresh, so all entries write the same
 * remaining-count label.
 */
using UnityEngine;
using Metadata;
using LANRAREL;
using LANRAREL.Rpcdata;
using ActivityControllers;
using DanceGame;

public class UIBabyUseListItem : UIListItemBase 
{   
    #region Members
    private UICheckbox _cboxItemSelected;
    private UILabel _labelUsedDesc;
    private UILabel _labelPriceDesc;
    private UILabel _labelCoolingCountDown;
    private UIImageButton _btnClearCooling;
    private UITexture _textureItem;
    private UILabel _labelItemName;

    /// <summary>
    /// Time.time of the last cooldown refresh; because it starts at 0, the first refresh happens
    /// once a second of game time has passed.
    /// </summary>
    private float _lastRefreshFeedCoolDown;
    #endregion

    #region Control references
    void FindCtrls()
    {
        // The guard is keyed on _cboxItemSelected, so controls are found and handlers set only
        // once; the handlers are assigned with = and replace any earlier ones.
        if(null == _cboxItemSelected)
        {
            _cboxItemSelected = transform.Find("Checkbox").GetComponent<UICheckbox>();

            UIEventListener.Get(_cboxItemSelected.gameObject).onChecked = OnChecked;

            _labelPriceDesc = transform.Find("Label_RMBSymbol").GetComponent<UILabel>();

            _labelUsedDesc = transform.Find("Label_increaseValue").GetComponent<UILabel>();

            _labelCoolingCountDown = transform.Find("Label_cooling").GetComponent<UILabel>();

            _btnClearCooling = transform.Find("Button_cooling").GetComponent<UIImageButton>();

            UIEventListener.Get(_btnClearCooling.gameObject).onClick = OnButtonClick;

            _textureItem = transform.Find("Texture").GetComponent<UITexture>();

            _labelItemName = transform.Find("Label_name").GetComponent<UILabel>();
        }
    }
    #endregion

    #region click callback
    private void OnChecked(GameObject go, bool isCheck)
    {
        if (Proxy != null && UICamera.currentTouch != null && UICamera.currentTouch.current != null)
        {
            var uictrl = UIControllerManager.GetUIController<BabyInfoController>("UIBabyInfoController");
            // The index and its checked state go to the shared controller, which UIBabyFeed reads
            // as SelectedIndex.
            uictrl.SetSelectedIndex(Proxy.GetItemIndex(), isCheck);
            Proxy.RefreshItemUI();
        }
    }

    private void OnButtonClick(GameObject go)
    {
        var uibabyFeed = Parent.Controller as UIBabyFeed;
        if (null != uibabyFeed)
        {
            uibabyFeed.OnButtonClearFeedCooling(go);
        }
    }
    #endregion

    private void _RefreshFeedCoolDown(int feed_colddown_time, int today_feed_count)
    {
        // Remaining feeds are clamped at zero; e.g. 5 per day and 7 fed today gives 0, which hides
        // the countdown and button and turns the use-button state off.
        int restCount = BabyManager.BabyConfig2.feed_count_per_day - today_feed_count;
        if (restCount < 0)
        {
            restCount = 0;
        }

        var uibabyFeed = Parent.Controller as UIBabyFeed;
        if (null == uibabyFeed)
        {
            return;
        }
        uibabyFeed.UpdateRestFeedCount(restCount);

        if (restCount > 0)
        {
            // Both times are in server seconds; e.g. 125 seconds left shows mins 2 and secs 5
            // through feedcd_desc.
            int leftSecs = (feed_colddown_time) - Game.Instance.CurrentTimeServer;
            if (leftSecs <= 0)
            {
                NGUITools.SetActive(_labelCoolingCountDown.gameObject, false);
                NGUITools.SetActive(_btnClearCooling.gameObject, false);
                // A finished cooldown with feeds left is the only case that passes true.
                uibabyFeed.UpdateButonState(true);
            }
            else
            {
                NGUITools.SetActive(_labelCoolingCountDown.gameObject, true);
                NGUITools.SetActive(_btnClearCooling.gameObject, true);
                uibabyFeed.UpdateButonState(false);

                int mins = leftSecs / 60;
                int secs = (leftSecs % 60);
                _labelCoolingCountDown.text = string.Format(BabyManager.BabyConfig2.feedcd_desc, mins, secs);

            }
        }
        else
        {
            NGUITools.SetActive(_labelCoolingCountDown.gameObject, false);
            NGUITools.SetActive(_btnClearCooling.gameObject, false);
            uibabyFeed.UpdateButonState(false);
        }
    }

    void Update()
    {
        if (null == Proxy) return;

        var uictrl = UIControllerManager.GetUIController<BabyInfoController>("UIBabyInfoController");
        // Throttled to once per second. The timestamp advances even when the stage matches no
        // case, as long as baby data exists.
        if (Time.time - _lastRefreshFeedCoolDown >= 1.0f && null != uictrl.CurrentBabyData)
        {
            switch (uictrl.CurrentStage)
            {
                case BabyManager.BabyStage.Cradle:
                    // Cradle data is a GBabyStage2Info and Infant data a GBabyStage3Info; a failed
                    // cast skips the refresh for that tick.
                    GBabyStage2Info curInfant = uictrl.CurrentBabyData as GBabyStage2Info;
                    if (null != curInfant)
                    {
                        _RefreshFeedCoolDown(curInfant.feed_colddown_time, curInfant.today_feed_count);
                    }
                    break;

                case BabyManager.BabyStage.Infant:
                    GBabyStage3Info curChild = uictrl.CurrentBabyData as GBabyStage3Info;
                    if (null != curChild)
                    {
                        _RefreshFeedCoolDown(curChild.feed_colddown_time, curChild.today_feed_count);
                    }
                    break;

                default:
                    break;
            }


            _lastRefreshFeedCoolDown = Time.time;
        }
    }

    #region Override
    protected override void OnUpdateItem(ListItemData d)
    {
        FindCtrls();

        PictureItemView data = d as PictureItemView;

        if (Proxy != null && Proxy.GetItemIndex() >= 0 && data != null)
        {
            UIBabyFeed uibabyFeed = Parent.Controller as UIBabyFeed;
            var uictrl = UIControllerManager.GetUIController<BabyInfoController>("UIBabyInfoController");
            // Without a UIBabyFeed parent, or for an Adult baby, the cooldown controls are hidden
            // here, since Update never shows them in those cases.
            if (null == uibabyFeed || uictrl.CurrentStage == BabyManager.BabyStage.Adult)
            {
                NGUITools.SetActive(_btnClearCooling.gameObject, false);
                NGUITools.SetActive(_labelCoolingCountDown.gameObject, false);
            }

            // With no selection in the dialog, the checkbox is reset so recycled entries do not
            // stay checked.
            if (null != uibabyFeed && uibabyFeed.GetSelectedFeedItem() < 0)
            {
                _cboxItemSelected.Reset();
            }

            _labelPriceDesc.text = data.caption;
            _labelUsedDesc.text = string.Format(data.tag, data.index);

            if (data.pictureItem != null)
            {
                var item = data.pictureItem;

                IvtrItemTemplate ivtrTemp = Template.GetValue(item.ID) as IvtrItemTemplate;

                if (ivtrTemp != null)
                {
                    _labelItemName.text = ivtrTemp.name;
                }

                if (item.IsDone)
                {
                    item.Render(_textureItem.gameObject);
                }
                else
                {
                    _textureItem.alpha = 0.0f;
                }


            }
        }
    }
    #endregion
}
