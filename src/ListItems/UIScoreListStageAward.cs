/*
 * Drives the stage award card pick shown after a round: the dialog fills one face-down card per
 * award in the current arena star template or stage subchapter template, and the player clicks
 * one. The card's click handler calls OnHitAward, which records the card index and starts a timed
 * coroutine. That coroutine steps MyState through Picking, Revealing, Summary and Finished. On
 * entering Picking, SwitchState fills every card's AwardItemData3 and swaps the granted award's
 * data under the clicked card. Each state change refreshes every card, and the cards read MyState
 * from the dialog through Parent.Controller to choose which face to show.
 */
using System.Collections;

using LANRAREL.Rpcdata;
using UnityEngine;
using Metadata;
using Activities;
using Gameplay;
using ListItems;
using DanceGame;
using App.Layout;

/// <summary>
/// One card in the award list: a back cover plus two face slots, one for the player's own award and
/// one for the awards revealed on the other cards.
/// </summary>
public class UIStageAwardItem : UIListItemBase
{
    GameObject back;

    /// <summary>
    /// Widget references for one face of the card; Bind looks them up by child name under that
    /// face's root, so the face prefab must contain each child it finds with Find.
    /// </summary>
    class AwardSlot
    {
        public GameObject RootObject;
        public UILabel TimeLimitLabel;
        public UILabel ItemNameLabel;

        public GameObject CountGroup;
        public UILabel CountLabel;
        public UITexture IconTexture;
        /// <summary>
        /// Loader currently assigned to this face; it is replaced each time the face is filled.
        /// </summary>
        public TextureLoader IconLoader;
        public UISprite ColorSprite;

        public void Bind(Transform root)
        {
            this.RootObject = root.gameObject;
            TimeLimitLabel = root.Find("Label_timeLimit").GetComponent<UILabel>();
            ItemNameLabel = root.Find("Label_itemName").GetComponent<UILabel>();
            IconTexture = root.Find("Texture_itemIcon").GetComponent<UITexture>();
            CountGroup = root.Find("ctrlgroup_itemNumber").gameObject;
            CountLabel = root.GetComponentNull<UILabel>("ctrlgroup_itemNumber/Label_itemNumber");
            ColorSprite = root.Find("Sprite_itemColor").GetComponent<UISprite>();
        }
    }
    /// <summary>
    /// Both slots exist as soon as the item does, but their widgets stay unbound until FindCtrl
    /// first runs.
    /// </summary>
    AwardSlot _slotMine = new AwardSlot();
    AwardSlot _slotOther = new AwardSlot();

    private void FindCtrl()
    {
        // RootObject is null only before the first bind, so the lookups and the click handler are
        // set up once per item.
        if (_slotMine.RootObject == null)
        {
            _slotMine.Bind(this.transform.Find("myItem"));
            _slotOther.Bind(this.transform.Find("otherItem"));
            back = this.transform.Find("cardBack").gameObject;
            // Clicks are forwarded only when the item holds data and the dialog is in Ready (the
            // first pick) or Finished (click to close); other states ignore them.
            UIEventListener.Get(this.gameObject).onClick = (go) =>
            {
                UIScoreListStageAward controller = Parent.Controller as UIScoreListStageAward;
                if (controller != null)
                {
                    if (this.Proxy.GetItemData() != null)
                    {
                        if (controller.MyState == UIScoreListStageAward.AwardState.Ready ||
                            controller.MyState == UIScoreListStageAward.AwardState.Finished
                            )
                        {
                            controller.OnHitAward(this.Proxy.GetItemData() as AwardItemData3);
                        }
                    }
                }
            };
        }
    }

    /// <summary>
    /// In Picking only the card flagged IsMine turns over, and in Revealing only the other cards
    /// do, so the player's card keeps the face set in Picking. Summary and Finished change nothing
    /// and leave the faces from Revealing.
    /// </summary>
    protected override void OnUpdateItem(ListItemData d)
    {
        FindCtrl();
        var sourceData = d as AwardItemData3;
        UIScoreListStageAward controller = Parent.Controller as UIScoreListStageAward;
        if (sourceData != null)
        {
            switch (controller.MyState)
            {
                case UIScoreListStageAward.AwardState.Ready:
                    _slotMine.RootObject.SetActive(false);
                    _slotOther.RootObject.SetActive(false);
                    back.SetActive(true);
                    break;
                case UIScoreListStageAward.AwardState.Picking:
                    if (sourceData.IsMine)
                    {
                        _slotMine.TimeLimitLabel.text = sourceData.TimeLimitText;
                        _slotMine.ItemNameLabel.text = sourceData.ItemName;
                        // Any earlier loader for this face is released before the new one takes
                        // its place.
                        if (_slotMine.IconLoader != null)
                        {
                            _slotMine.IconLoader.Release();
                        }

                        var download = new TextureLoader(sourceData.IconName);

                        _slotMine.IconLoader = download;

                        // The condition holds only while this download is still the slot's loader,
                        // that is, until the face is filled again with a newer one.
                        download.ApplyWhenReady(_slotMine.IconTexture,
                            new TextureLoader.RenderCondition(() =>
                                _slotMine.IconLoader == download));

                        // A count of 1 or less hides the count badge, though the label text is
                        // still set; for example, ItemCount 3 shows a badge reading "3".
                        if (sourceData.ItemCount <= 1)
                            NGUITools.SetActive(_slotMine.CountGroup, false);
                        else
                            NGUITools.SetActive(_slotMine.CountGroup, true);
                        _slotMine.CountLabel.text = sourceData.ItemCount.ToString();
                        _slotMine.RootObject.SetActive(true);
                        _slotOther.RootObject.SetActive(false);
                        back.SetActive(false);
                        _slotMine.ColorSprite.spriteName = Shop.mapFromColor2Sprite[sourceData.NameColor];
                    }
                    break;
                case UIScoreListStageAward.AwardState.Revealing:
                    if (!sourceData.IsMine)
                    {
                        _slotOther.TimeLimitLabel.text = sourceData.TimeLimitText;
                        _slotOther.ItemNameLabel.text = sourceData.ItemName;
                        if (_slotOther.IconLoader != null)
                        {
                            _slotOther.IconLoader.Release();
                        }

                        var download = new TextureLoader(sourceData.IconName);

                        _slotOther.IconLoader = download;

                        download.ApplyWhenReady(_slotOther.IconTexture,
                            new TextureLoader.RenderCondition(() =>
                                _slotOther.IconLoader == download));

                        if (sourceData.ItemCount <= 1)
                            NGUITools.SetActive(_slotOther.CountGroup, false);
                        else
                            NGUITools.SetActive(_slotOther.CountGroup, true);
                        _slotOther.CountLabel.text = sourceData.ItemCount.ToString();
                        _slotOther.RootObject.SetActive(true);
                        _slotOther.ColorSprite.spriteName = Shop.mapFromColor2Sprite[sourceData.NameColor];
                        _slotMine.RootObject.SetActive(false);
                        back.SetActive(false);
                    }
                    break;
                default:
                    break;
            }
        }
    }
}

/// <summary>
/// Award pick dialog; it is set as the list's Controller, which is how each card reads MyState and
/// reports clicks.
/// </summary>
public class UIScoreListStageAward : MBDlgBase
{
    public const string DialogName = "dialog_levelAward";
    /// <summary>
    /// The coroutine moves through these in the order Ready, Picking, Revealing, Summary, Finished,
    /// which is not their declared order.
    /// </summary>
    public enum AwardState
    {
        Ready,
        Picking,
        Summary,
        Revealing,
        Finished
    }
    /// <summary>
    /// Read by every card in OnUpdateItem; changed only through SwitchState, apart from the reset
    /// to Ready in OnShowDialog.
    /// </summary>
    public AwardState MyState;
    /// <summary>
    /// List index of the card clicked in Ready; the granted award's data is swapped into this index
    /// during Picking.
    /// </summary>
    int _selectedIndex;

    UIListView _listAward;
    UILabel _labelGameCoin;
    UILabel _labelExp;
    UILabel _labelClickHint;
    UILabel _labelCloseHint;
    CareerAwardController _controller;
    /// <summary>
    /// Making this dialog the list's Controller lets UIStageAwardItem reach it through
    /// Parent.Controller; the award controller is bound to the dialog here once.
    /// </summary>
    protected override void OnPostInit()
    {
        _labelGameCoin = GetDlgItem<UILabel>("Label_coinNumber");
        _labelClickHint = GetDlgItem<UILabel>("Label_selectTitle");
        _labelCloseHint = GetDlgItem<UILabel>("Label_continue");
        _labelExp = GetDlgItem<UILabel>("Label_expNumber");
        _listAward = GetDlgItem<UIListView>("list_levelAward");
        _listAward.SetPrefabType<UIStageAwardItem>("item_levelAward");
        _listAward.DefaultItemType = "item_levelAward";
        _listAward.Controller = this;
        RecieveBackButtonMessage = false;
        _controller = UIControllerManager.GetUIController<CareerAwardController>("UICareerCompleteAwardController");
        _controller.Bind(this);
    }

    /// <summary>
    /// Each show starts a fresh pick. The state returns to Ready, coin and exp read "----" until
    /// Summary, and the close hint and modal-click closing stay off until the coroutine reaches
    /// Finished.
    /// </summary>
    protected override void OnShowDialog()
    {
        MyState = AwardState.Ready;
        _labelGameCoin.text = "----";
        _labelExp.text = "----";

        _labelCloseHint.gameObject.SetActive(false);
        ClickModalPanelToClose = false;

        ReloadList();
        UpdateLayout();
    }

    protected override void OnHideDialog()
    {
        _controller.Name();
    }

    /// <summary>
    /// In Ready, the clicked card's index comes from the first proxy of its data, and Picking
    /// starts the timed sequence. In Finished, any click hides the dialog. Clicks in other states
    /// do nothing here.
    /// </summary>
    public void OnHitAward(AwardItemData3 data)
    {
        if (MyState == AwardState.Ready)
        {
            _selectedIndex = data.GetProxies()[0].GetItemIndex();
            SwitchState(AwardState.Picking);
            StartCoroutine(_CoStatusControl());
        }
        else if (MyState == AwardState.Finished)
        {
            Show(false);
            return;
        }
    }

    /// <summary>
    /// Picking holds for 1 s, Revealing for 0.1 s and Summary for 0.5 s, then Finished; about 1.6 s
    /// after the click the close hint appears and modal clicks may close the dialog.
    /// </summary>
    IEnumerator _CoStatusControl()
    {
        yield return new WaitForSeconds(1f);
        SwitchState(AwardState.Revealing);
        yield return new WaitForSeconds(0.1f);
        SwitchState(AwardState.Summary);
        yield return new WaitForSeconds(0.5f);
        SwitchState(AwardState.Finished);
        ClickModalPanelToClose = true;
        _labelCloseHint.gameObject.SetActive(true);
    }

    /// <summary>
    /// Switching to the current state does nothing beyond the log line. Entering Picking first
    /// builds every card's data; then the new state is stored and every card is refreshed.
    /// </summary>
    private void SwitchState(AwardState s)
    {
        Debug.Log("State Switch to:" + s.ToString());
        if (MyState != s)
        {
            if (s == AwardState.Picking)
            {
                // Arena result: cards come from the star template of the current arena, and the
                // granted award is Progress.AwardItemId with Progress.AwardItemCount.
                if (RoomState.GetInstance().IsResultPhase())
                {
                    var starData = ArenaManager.GetInstance().GetStarTemplate(ArenaManager.GetInstance().Progress.ArenaId);
                    var itemConfig = Metadata.Config.Item<ItemBagConfig>();
                    // Relies on the list holding exactly award_items.Length cards, as ReloadList
                    // built it, because the loop index i is also the card index.
                    int[] orders = new int[starData.award_items.Length];
                    for (int i = 0; i < orders.Length; ++i)
                        orders[i] = i;
                    int choicedTo = -1;
                    // Each card i, from the last down, takes the award entry orders[randomIndex],
                    // where randomIndex comes from Random.Range(0, i), whose int upper bound is
                    // exclusive.
                    for (int i = orders.Length - 1; i >= 0; --i)
                    {
                        int randomIndex = UnityEngine.Random.Range(0, i);
                        int temp = orders[randomIndex];
                        orders[randomIndex] = orders[i];
                        var data = _listAward[i].GetItemData() as AwardItemData3;
                        var template = Template.GetValue(starData.award_items[temp]) as IvtrItemTemplate;
                        bool expire = false;
                        // An award_life of 0 passes 0 as the end time; otherwise the end time is
                        // the current server time plus award_life.
                        data.TimeLimitText = TimeFormatter.FormatCountdown(starData.award_life[temp] == 0 ? 0 : Game.Instance.CurrentTimeServer + starData.award_life[temp], Game.Instance.CurrentTimeServer, itemConfig.forever, itemConfig.day, itemConfig.hour, itemConfig.minute, itemConfig.second, itemConfig.outofdate, ref expire);
                        data.ItemName = template.name;
                        data.IconName = template.boy_icon_name;
                        // Without an award_count array every card gets a count of 1, and that is
                        // also the value the match below compares.
                        data.ItemCount = starData.award_count == null ? 1 : starData.award_count[temp];
                        data.NameColor = ColorHelper.ToColor(template.name_color);
                        data.IsMine = false;
                        data.NameColor = ColorHelper.ToColor(template.name_color);
                        // This is the slot whose item id and count equal Progress.AwardItemId and
                        // Progress.AwardItemCount. The loop runs downward, so with duplicates the
                        // lowest matching slot wins.
                        if (starData.award_items[temp] == ArenaManager.GetInstance().Progress.AwardItemId && data.ItemCount == ArenaManager.GetInstance().Progress.AwardItemCount)
                        {
                            choicedTo = i;
                        }
                    }
                    // With no match, every card keeps IsMine false, so no card turns over in
                    // Picking. A match swaps the data objects of the clicked card and the matching
                    // card, then flags the one now under the click. For example, if card 2 is
                    // clicked and the match is at 0, card 2 shows the granted award and card 0
                    // gets what card 2 held.
                    if (choicedTo >= 0)
                    {
                        var temp = _listAward[_selectedIndex].GetItemData();
                        _listAward[_selectedIndex].SetItemData(_listAward[choicedTo].GetItemData());
                        _listAward[choicedTo].SetItemData(temp);
                        (_listAward[_selectedIndex].GetItemData() as AwardItemData3).IsMine = true;
                    }
                }
                else if (RoomState.GetInstance().IsActiveGame())
                {
                    // Stage play: the same build as the arena branch, but from the current stage's
                    // subchapter template and the session's award item id and count.
                    var subchapterData = StageManager.GetInstance().GetSubChapterTemplate(StageManager.GetInstance().GetSession().GetStageId());
                    var itemConfig = Metadata.Config.Item<ItemBagConfig>();

                    int[] orders = new int[subchapterData.award_items.Length];
                    for (int i = 0; i < orders.Length; ++i)
                        orders[i] = i;
                    int choicedTo = -1;
                    for (int i = orders.Length - 1; i >= 0; --i)
                    {
                        int randomIndex = UnityEngine.Random.Range(0, i);
                        int temp = orders[randomIndex];
                        orders[randomIndex] = orders[i];
                        var data = _listAward[i].GetItemData() as AwardItemData3;
                        var template = Template.GetValue(subchapterData.award_items[temp]) as IvtrItemTemplate;
                        bool expire = false;
                        data.TimeLimitText = TimeFormatter.FormatCountdown(subchapterData.award_life[temp] == 0 ? 0 : Game.Instance.CurrentTimeServer + subchapterData.award_life[temp], Game.Instance.CurrentTimeServer, itemConfig.forever, itemConfig.day, itemConfig.hour, itemConfig.minute, itemConfig.second, itemConfig.outofdate, ref expire);
                        data.ItemName = template.name;
                        data.IconName = template.boy_icon_name;
                        data.ItemCount = subchapterData.award_count == null ? 1 : subchapterData.award_count[temp];
                        data.NameColor = ColorHelper.ToColor(template.name_color);
                        data.IsMine = false;
                        data.NameColor = ColorHelper.ToColor(template.name_color);
                        if (subchapterData.award_items[temp] == StageManager.GetInstance().GetSession().GetAwardItemId() && data.ItemCount == StageManager.GetInstance().GetSession().GetAwardItemCount())
                        {
                            choicedTo = i;
                        }
                    }
                    if (choicedTo >= 0)
                    {
                        var temp = _listAward[_selectedIndex].GetItemData();
                        _listAward[_selectedIndex].SetItemData(_listAward[choicedTo].GetItemData());
                        _listAward[choicedTo].SetItemData(temp);
                        (_listAward[_selectedIndex].GetItemData() as AwardItemData3).IsMine = true;
                    }
                }
                else
                {
                    // With neither phase, the dialog hides, yet MyState is still set to Picking
                    // below.
                    Debug.LogError("~~~~~~~~~~~~~~~~No this type award : " + RoomState.GetInstance().GetPlayPhase());
                    Show(false);
                }
            }

            // Stored before UpdateLayout so that the refreshed cards and the Summary labels read
            // the new state.
            MyState = s;

            UpdateLayout();
        }
    }

    /// <summary>
    /// Builds one empty AwardItemData3 per award in the current template; their contents are filled
    /// only when Picking starts. A missing template or an empty award list logs an error, hides the
    /// dialog and leaves the list empty.
    /// </summary>
    private void ReloadList()
    {
        _listAward.RemoveAll();

        int awardNum = 0;

        if (RoomState.GetInstance().IsResultPhase())
        {
            var starData = ArenaManager.GetInstance().GetStarTemplate(ArenaManager.GetInstance().Progress.ArenaId);
            if (starData != null) awardNum = starData.award_items.Length;
        }
        else if (RoomState.GetInstance().IsActiveGame())
        {
            var subchapterData = StageManager.GetInstance().GetSubChapterTemplate(StageManager.GetInstance().GetSession().GetStageId());
            if (subchapterData != null) awardNum = subchapterData.award_items.Length;
        }

        if (awardNum == 0)
        {
            Debug.LogError("~~~~~~~~~~~~~~~~No Award List!");
            Show(false);
            return;
        }

        for (int i = 0; i < awardNum; ++i)
        {
            _listAward.AddItem(new AwardItemData3());
        }
    }

    /// <summary>
    /// Refreshes every card. In Summary it also fills coin and exp from the arena progress or the
    /// stage session, replacing the "----" set in OnShowDialog.
    /// </summary>
    private void UpdateLayout()
    {
        for (int i = 0; i < _listAward.Length; ++i)
            _listAward[i].RefreshLayout();

        switch (MyState)
        {
            case AwardState.Ready:
                break;
            case AwardState.Summary:
                if (RoomState.GetInstance().IsResultPhase())
                {
                    _labelGameCoin.text = ArenaManager.GetInstance().Progress.Money.ToString();
                    _labelExp.text = ArenaManager.GetInstance().Progress.Exp.ToString();
                }
                else if (RoomState.GetInstance().IsActiveGame())
                {
                    _labelGameCoin.text = StageManager.GetInstance().GetSession().GetMoney().ToString();
                    _labelExp.text = StageManager.GetInstance().GetSession().GetExp().ToString();
                }
                break;
            default:
                break;
        }
    }
}
namespace ListItems
{
    /// <summary>
    /// Award contents of one card, written in SwitchState when Picking starts and read by
    /// UIStageAwardItem.
    /// </summary>
    public class AwardItemData3 : DanceGame.ListItemData
    {
        public string IconName;
        public string ItemName;
        public string TimeLimitText;
        public int ItemCount;
        /// <summary>
        /// Set on at most one card per pick: the one moved under the player's click.
        /// </summary>
        public bool IsMine;
        public bool IsSelected;
        public Color NameColor;
    }
}


public class UIScoreListStageAwardRoot : MBRootBase
{
    protected override void OnPreInit()
    {
        CreateDialog<UIScoreListStageAward>(UIScoreListStageAward.DialogName);
    }

}
