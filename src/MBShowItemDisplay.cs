/*
 * Fills a fixed row of UI slots with item displays; each slot has a panel, a texture and optional
 * name, count and price labels. An Init overload stores the slot arrays and sizes the displayer
 * array to the panel count. The SetItem variants build EquipInfo lists, with optional counts or
 * money values, then call ShowItem. ShowItem swaps in a new displayer per slot and starts a
 * coroutine that fills that slot's labels. The coroutine then waits for loading before rendering
 * into the texture, while surplus slots are hidden. OnDisable cancels and destroys every
 * displayer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using App.Layout;
using Gameplay;
using Metadata;
using UnityEngine;

internal class MBShowItemDisplay : MonoBehaviour
{
    #region SetItem

    public static EquipInfo GetEquipInfo(GiftBagTemplate.Gift gift)
    {
        var info = GetEquipInfo(gift.id);
        return info;
    }

    public static EquipInfo GetEquipInfo(int id)
    {
        return new EquipInfo {id = id};
    }

    public static EquipInfo GetEquipInfo(int id, LANRAREL.Common.Octets data)
    {
        return new EquipInfo {id = id, octectData = data};
    }

    #endregion

    public void Init(GameObject[] panel, UITexture[] texture, UILabel[] labelItemNames)
    {
        _itemPanel = panel;
        _textureItems = texture;
        _labelItemNames = labelItemNames;
        _labelItemNums = null;
        _itemNums = null;
        _moneys = null;

        // The slot count comes from the panels, so the texture and label arrays must be at least
        // as long.
        _itemCount = _itemPanel.Length;
        _itemDisplayers = new ItemDisplay[_itemCount];
    }

    public void Init(GameObject[] panel, UITexture[] texture, UILabel[] labelItemNames, UILabel[] labelItemNums)
    {
        _itemPanel = panel;
        _textureItems = texture;
        _labelItemNames = labelItemNames;
        _labelItemNums = labelItemNums;
        _itemNums = null;
        _moneys = null;

        _itemCount = _itemPanel.Length;
        _itemDisplayers = new ItemDisplay[_itemCount];
    }

    public void Init(GameObject[] panel, UITexture[] texture)
    {
        _itemPanel = panel;
        _textureItems = texture;

        _itemCount = _itemPanel.Length;
        _itemDisplayers = new ItemDisplay[_itemCount];

        _labelItemNames = null;
        _labelItemNums = null;
        _itemNums = null;
        _moneys = null;
    }

    /// <summary>
    /// Items are stored here, but nothing is shown until ShowItem or a SetItem call.
    /// </summary>
    public void Init(GameObject[] panel, UITexture[] texture, IEnumerable<EquipInfo> items)
    {
        Init(panel, texture);
        _items = items;
    }

    public enum TooltipFormat
    {
        Standard,
        Brief,
        Extended,
    }

    public TooltipFormat CurTooltipFormat { get; set; }

    /// <summary>
    /// Price labels are ignored unless there is exactly one per slot; the format receives the price
    /// text as {0}.
    /// </summary>
    public void SetPriceComp(UILabel[] lblPrice, string format)
    {
        if (lblPrice.Length != _itemCount)
            return;
        _labelItemPrices = lblPrice;
        _priceFormat = format;
    }

    #region 物品渲染

    public void SetItem(params int[] itemIDs)
    {
        if (itemIDs == null || itemIDs.Length == 0)
            return;

        List<EquipInfo> list = new List<EquipInfo>();
        List<int> itemNums = new List<int>();
        // Every id gets a count of 1, so count labels read "X 1".
        itemIDs.ForEach(itemid =>
        {
            list.Add(GetEquipInfo(itemid));
            itemNums.Add(1);
        });
        SetItem(list, itemNums);
    }

    public void SetItem(params EquipInfo[] items)
    {
        if (items == null || items.Length == 0)
            return;
        SetItem(items.AsEnumerable());
    }

    public void SetItem(IEnumerable<EquipInfo> items)
    {
        if (items == null)
        {
            return;
        }
        _items = items;
        // Clearing counts makes the coroutine hide every count label.
        _itemNums = null;
        _moneys = null;
        ShowItem();
    }

    public void SetItem(IEnumerable<EquipInfo> items, List<int> itemNum)
    {
        // Counts are read by slot index, so a length mismatch would misalign them; such calls are
        // dropped silently.
        if (items == null || itemNum == null || items.Count() != itemNum.Count)
            return;

        _items = items;
        _itemNums = itemNum;
        _moneys = null;

        ShowItem();
    }

    public void SetItemWithMoney(IEnumerable<EquipInfo> items, int[] moneys)
    {
        // Money values are read by slot index as the {0} argument of each item name.
        if (items == null || moneys == null || items.Count() != moneys.Count())
            return;

        _moneys = moneys;
        _items = items;

        ShowItem();
    }

    /// <summary>
    /// Counts are passed with the items because ShowItem reads _itemNums by index.
    /// </summary>
    public void SetItemByGiftBag(int id)
    {
        GiftBagTemplate temp = Template.GetValue(id) as GiftBagTemplate;
        DebugLog.Assert(temp != null);

        List<EquipInfo> items = new List<EquipInfo>();
        List<int> itemNums = new List<int>();

        foreach (var gift in temp.gifts)
        {
            items.Add(GetEquipInfo(gift));
            itemNums.Add(gift.count);
        }
        SetItem(items, itemNums);
    }

    public void SetItemByGiftBag(params GiftBagTemplate.Gift[] gifts)
    {
        if (gifts == null || gifts.Length == 0)
            return;

        List<EquipInfo> items = new List<EquipInfo>();
        List<int> itemNums = new List<int>();

        foreach (var gift in gifts)
        {
            // Null gifts are skipped in both lists together, keeping items and counts aligned.
            if (gift == null)
                continue;

            items.Add(GetEquipInfo(gift));
            itemNums.Add(gift.count);
        }
        SetItem(items, itemNums);
    }

    /// <summary>
    /// The index must be within the slot count, and that slot must hold a displayer.
    /// </summary>
    public bool IsDone(int index)
    {
        return _itemDisplayers[index].IsDone;
    }

    #endregion

    #region Loading Items

    public static ItemDisplay GetItemDisplay(EquipInfo info)
    {
        ItemDisplay id = ItemDisplay.Create(info.id);
        return id;
    }

    public void ShowItem()
    {
        // Bounded by both slot count and item count, so items beyond the slots are never shown.
        for (int i = 0; i < _itemCount && i < _items.Count(); ++i)
        {
            NGUITools.SetActive(_itemPanel[i], true);

            EquipInfo itemInfo = _items.ElementAt(i);
            DebugLog.Assert(itemInfo.id != 0);

            // The previous displayer is torn down first; its running coroutine notices the
            // replacement through the identity check after loading.
            if (_itemDisplayers[i] != null)
            {
                _itemDisplayers[i].ClearState();
                _itemDisplayers[i].DestroyObject();
            }

            _itemDisplayers[i] = GetItemDisplay(itemInfo);
            StartCoroutine(_CoShowItem(i));
        }

        // For example, with 4 slots and 2 items, slots 2 and 3 lose their displayers and their
        // panels are hidden.
        for (int i = _items.Count(); i < _itemCount; ++i)
        {
            if (_itemDisplayers[i] != null)
            {
                _itemDisplayers[i].CancelDownload();
                _itemDisplayers[i].ClearState();
                _itemDisplayers[i].DestroyObject();
                _itemDisplayers[i] = null;
            }
            NGUITools.SetActive(_itemPanel[i], false);
        }
    }

    private IEnumerator _CoShowItem(int index)
    {
        // The displayer is captured so the coroutine can later detect that its slot was refilled.
        ItemDisplay id = _itemDisplayers[index];
        var temp = Template.GetValue(id.ID) as IvtrItemTemplate;
        if (_labelItemNames != null)
        {
            _labelItemNames[index].text = temp.name;
        }
        if (_moneys != null)
        {
            // With money set, the template name is used as a format string with the money value as
            // {0}, replacing the plain name; this needs _labelItemNames to be present.
            _labelItemNames[index].text = string.Format(temp.name, _moneys[index]);
        }
        if (_labelItemNums != null)
        {
            if (_itemNums != null)
            {
                // A zero count hides the label rather than showing "X 0".
                if (_itemNums[index] == 0)
                {
                    _labelItemNums[index].text = string.Empty;
                    NGUITools.SetActive(_labelItemNums[index].gameObject, false);
                }
                else
                {
                    _labelItemNums[index].text = "X " + _itemNums[index];
                    NGUITools.SetActive(_labelItemNums[index].gameObject, true);
                }
            }
            else
            {
                _labelItemNums[index].text = string.Empty;
                NGUITools.SetActive(_labelItemNums[index].gameObject, false);
            }
        }

        if (_labelItemPrices != null)
        {
            var shopItem = Shop.FindItemInShop(temp.id);
            DebugLog.Assert(shopItem != null);
            // The price is computed for one unit; the value and its currency text are joined, then
            // optionally wrapped by _priceFormat.
            var price = shopItem.ComputeMoney(1);
            string priceText = string.Concat(price.Price, price.GetText());
            if (!_priceFormat.IsNullOrEmpty())
            {
                priceText = string.Format(_priceFormat, priceText);
            }
            _labelItemPrices[index].text = priceText;
        }

        var texture = _textureItems[index];
        // The texture stays hidden until the displayer has finished loading and rendered.
        texture.enabled = false;

        // Polls once per frame; a cancelled displayer ends the coroutine without rendering.
        while (!id.IsDone)
        {
            if (id.IsCancel)
                yield break;
            yield return null;
        }
        yield return null;
        // After one more frame, rendering is skipped if the texture object is inactive or the slot
        // now holds a different displayer.
        if (!texture.gameObject.active || _itemDisplayers[index] != id)
            yield break;

        texture.color = Color.white;
        texture.enabled = true;
        id.Render(texture.gameObject, DisplayDirection.Default);
    }

    private void OnDisable()
    {
        // Every slot is cancelled and destroyed, so a later ShowItem starts from empty slots.
        for (int i = 0; i < _itemCount; ++i)
        {
            if (_itemDisplayers[i] != null)
            {
                _itemDisplayers[i].CancelDownload();
                _itemDisplayers[i].ClearState();
                _itemDisplayers[i].DestroyObject();
                _itemDisplayers[i] = null;
            }
        }
    }

    #endregion

    public void DestroyDisplayers()
    {
    }

    private GameObject[] _itemPanel;
    private UITexture[] _textureItems;
    private UILabel[] _labelItemNames;
    private UILabel[] _labelItemNums;
    private UILabel[] _labelItemPrices;

    private IEnumerable<EquipInfo> _items;
    int[] _moneys;
    private int _itemCount;
    private ItemDisplay[] _itemDisplayers;
    List<int> _itemNums;
    string _priceFormat = null;
}
