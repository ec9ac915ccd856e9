/*
 * Detail dialog for one synthesis formula. It shows the result item's name, colour and icon, the
 * currency and price, the condition text and a list of required materials, and lets the player
 * submit the formula. Show must run first, because it stores the formula that both button handlers
 * and UpdateUI read. The synthesize button is enabled only while CheckAllStuffItemQOH and
 * CheckAllSyntheticCond both pass. Pressing it sends an ItemCombine command; the reply arrives
 * through the root's OnSynthetic, which refreshes the balance and materials and replays the
 * success effect. The static checks count matching stacks in the bag and can be called without a
 * dialog.
 */
using UnityEngine;

using LANRAREL;
using ListItems;
using Gameplay;
using ActivityControllers;
using App.Layout;

internal class UISynthetic : MBDlgBase
{
    public const string DialogName = "dialog_synthesizeItem";
    /// <summary>
    /// Formula last passed to Show; it stays null until then, and the click handlers use it.
    /// </summary>
    Metadata.ItemSyntheticFormulaTemplate itemTemplate = null;

    /// <summary>
    /// Popup texts for the two failure cases of the synthesize button.
    /// </summary>
    Metadata.SyntheticString _strings = Metadata.Config.Item<Metadata.SyntheticString>();

    /// <summary>
    /// Displayer is the result-icon download for the current formula, and showAfterLoad is the
    /// queued task that renders it once loaded. Show replaces both together.
    /// </summary>
    ItemDisplay Displayer = null;
    AsyncTask showAfterLoad = null;

    UIImageButton Button_synthesize = null;
    UILabel Label_conditions = null;
    UILabel Label_moneyLeft = null;
    UILabel Label_moneyNeed = null;
    UISprite Sprite_moneyLeft = null;
    UISprite Sprite_moneyNeed = null;
    UIListView list_meterials = null;
    GameObject Button_synthesizeItem = null;
    GameObject Label_checkBag = null;
    UILabel Label_itemName = null;
    UITexture Texture_itemIcon = null;
	GameObject effect = null;
    UISprite Sprite_ColorName = null;

    protected override void OnPostInit()
    {
        this._InitUIComponent();
        this._RegisterEvent();
    }

    private void _InitUIComponent()
    {
        this.Button_synthesize = this.GetDlgItem<UIImageButton>("Button_synthesize");
		effect = this.Button_synthesize.transform.Find("P_hechengchenggong").gameObject;
        this.Label_conditions = this.GetDlgItem<UILabel>("Label_conditions");
        this.Label_moneyLeft = this.GetDlgItem<UILabel>("Label_moneyLeft");
        this.Label_moneyNeed = this.GetDlgItem<UILabel>("Label_moneyNeed");

        this.Sprite_moneyLeft = this.GetDlgItem<UISprite>("Sprite_moneyLeft");
        this.Sprite_moneyNeed = this.GetDlgItem<UISprite>("Sprite_moneyNeed");

        this.list_meterials = this.GetDlgItem<UIListView>("list_meterials");
        this.list_meterials.DefaultItemType = "item_meterial";
        this.list_meterials.SetPrefabType<UIStuffItem>("item_meterial");

        this.Button_synthesizeItem = this.transform.GetChildByName("Button_synthesizeItem").gameObject;
        this.Label_itemName = this.transform.GetChildByName("Label_itemName").GetComponent<UILabel>();
        this.Label_checkBag = this.transform.GetChildByName("Label_checkBag").gameObject;
        this.Texture_itemIcon = this.GetDlgItem<UITexture>("Texture_itemIcon");
        this.Sprite_ColorName = this.transform.GetChildByName("Sprite_itemColor").GetComponent<UISprite>();
    }

    private void _RegisterEvent()
    {
        // The checks run again at click time, materials first, so if both fail only the materials
        // message is shown. Only a formula that passes both sends ItemCombine with its id.
        UIEventListener.Get(this.Button_synthesize.gameObject).onClick = delegate(UnityEngine.GameObject g)
        {
            if (!CheckAllStuffItemQOH(itemTemplate))
            {
                SysMessageController.Popup(_strings.stuff_error_string);
            }
            else if (!CheckAllSyntheticCond(itemTemplate))
            {
                SysMessageController.Popup(_strings.condition_error_string);
            }
            else
            {
                ProtocolSender.SendCommand(new LANRAREL.ItemCombine()
                {
                    combineid = itemTemplate.id,
                });
            }
        };
        // The result-item button reacts only when the first result is a gift bag, and then opens
        // its content viewer.
        UIEventListener.Get(Button_synthesizeItem).onClick = delegate(UnityEngine.GameObject g)
        {
            var targetItem = itemTemplate.syntheticItems[0];
            Metadata.GiftBagTemplate giftBagTemplate = Metadata.Template.GetValue(targetItem.itemID) as Metadata.GiftBagTemplate;
            if (giftBagTemplate != null)
            {
                SyntheticController uiSyntheticController
                    = UIControllerManager.GetUIController<SyntheticController>("UISyntheticController");
                uiSyntheticController.OpenGiftBagViewer(giftBagTemplate);
            }
        };
    }
    /// <summary>
    /// Fills every widget from the formula, swaps the icon download, stores the formula and goes
    /// modal. It then sets the gift-bag hint and the button state from the player's current bag.
    /// </summary>
    public void Show(string name, Metadata.ItemSyntheticFormulaTemplate itemTemplate)
    {
        // This name is overwritten below by the result template's name or the ID fallback; the
        // colour set here stays.
        this.Label_itemName.text = name;
        this.Label_itemName.color = ColorHelper.UintToColor(itemTemplate.name_color);
        Metadata.IvtrItemTemplate temp = Metadata.Template.GetValue(itemTemplate.syntheticItems[0].itemID) as Metadata.IvtrItemTemplate;
        if (temp != null)
            this.Sprite_ColorName.spriteName = Shop.mapFromColor2Sprite[ColorHelper.UintToColor(temp.name_color)];
        this.Label_conditions.text = itemTemplate.syntheticCondDesc;
        this.Label_moneyNeed.text = itemTemplate.price.ToString();
        // Each money type picks its currency sprite and balance. RAll shows R plus binding money,
        // e.g. 30 and 20 show 50. A type not listed here leaves the previous sprite and balance
        // text.
        switch (itemTemplate.money_type)
        {
            case Metadata.MoneyType.GameCoin:
                this.Sprite_moneyLeft.spriteName = "common_shopBag_sprite_a76";
                this.Sprite_moneyNeed.spriteName = "common_shopBag_sprite_a76";
                this.Label_moneyLeft.text = LocalPlayer.GetInstance().GameCoinAmount().ToString();
                break;
            case Metadata.MoneyType.R:
                this.Sprite_moneyLeft.spriteName = "common_shopBag_sprite_a74";
                this.Sprite_moneyNeed.spriteName = "common_shopBag_sprite_a74";
                this.Label_moneyLeft.text = LocalPlayer.GetInstance().RMoney().ToString();
                break;
            case Metadata.MoneyType.RAll:
                this.Sprite_moneyLeft.spriteName = "common_shopBag_sprite_a74";
                this.Sprite_moneyNeed.spriteName = "common_shopBag_sprite_a74";
                this.Label_moneyLeft.text = (LocalPlayer.GetInstance().RMoney() + LocalPlayer.GetInstance().BindingMoney()).ToString();
                break;
            case Metadata.MoneyType.RBinding:
                this.Sprite_moneyLeft.spriteName = "common_shopBag_sprite_a75";
                this.Sprite_moneyNeed.spriteName = "common_shopBag_sprite_a75";
                this.Label_moneyLeft.text = LocalPlayer.GetInstance().BindingMoney().ToString();
                break;
        }

        // One material row is added per stuffItems entry, so a duplicated entry gives two rows.
        this.list_meterials.RemoveAll();

        foreach (var m in itemTemplate.stuffItems)
        {
        	this.list_meterials.AddItem<StuffItemRangeHandler>(new UIStuffItemData(m)); 
        }
        
        // Only one result item is expected. More are logged as an error, and only the first is
        // shown.
        if (itemTemplate.syntheticItems.Length != 1)
        {
            UnityEngine.Debug.LogError("itemTemplate.syntheticItems.Length = " + itemTemplate.syntheticItems.Length);
        }
        
        Metadata.SyntheticItemInfo syntheticItem = itemTemplate.syntheticItems[0];
        Metadata.IvtrItemTemplate temper = Metadata.Template.GetValue(syntheticItem.itemID) as Metadata.IvtrItemTemplate;
        
        if (null != temper)
        {
            this.Label_itemName.text = temper.name;
        }
        else
        {
            this.Label_itemName.text = "ID=" + syntheticItem.itemID;
        }

        // A previous formula's icon is destroyed and its pending render cancelled first, so a late
        // download cannot draw over the new icon.
        if (Displayer != null)
        {
            Displayer.DestroyObject();
            Displayer = null;

            AsyncTask.Cancel(showAfterLoad);
            showAfterLoad = null;
        }

        Displayer = new PictureItem(syntheticItem.itemID);
        if (!Displayer.IsDone)
        {
            Displayer.StartDownload();
        }

        // The task polls the display's IsDone and then renders. The callback rechecks the
        // Displayer field rather than the context, so it renders whatever display the dialog
        // currently holds.
        showAfterLoad = AsyncTask.Enqueue(
            showAfterLoad,
            Displayer,
            (object context) => { return (context as ItemDisplay).IsDone; },
            (object context) =>
            {
                if (Displayer != null && Displayer.IsDone)
                {
                    Displayer.Render(Texture_itemIcon.gameObject);
                }
                else
                {
                    Texture_itemIcon.alpha = 0.0f;
                }

                return true;
            });

        // Stored here so the button handlers and UpdateUI act on this formula.
        this.itemTemplate = itemTemplate;
        this.DoModal();
        effect.SetActive(false);
        // The bag hint and the result button's scale animation are on only when the result
        // template is a gift bag, matching the click handler above.
        this.Label_checkBag.SetActive(temper is Metadata.GiftBagTemplate);
        Button_synthesizeItem.GetComponent<UIButtonScale>().enabled = this.Label_checkBag.GetActive();
        // The button's enabled state, its child widgets except Background, and the F_plane child
        // all follow the two checks.
        Button_synthesize.isEnabled = CheckAllStuffItemQOH(itemTemplate) && CheckAllSyntheticCond(itemTemplate);
        UIHelper.SetChildWidgetsEnabled(Button_synthesize.gameObject, Button_synthesize.isEnabled, new string[]{"Background"});
        NGUITools.SetActive(Button_synthesize.transform.GetChildByName("F_plane").gameObject, Button_synthesize.isEnabled);
    }
    
    /// <summary>
    /// Returns whether the bag holds enough of every material. A null formula gives false, and a
    /// null material list gives true. For each material, a stack counts if it is not out of date,
    /// is bound (bit 0 of State) when is_needBinded is set, and is not Active when is_cost is set.
    /// The loop stops at the first material that falls short. Example: a material needs 5 bound,
    /// and the bag has a bound stack of 3 and an unbound stack of 4; only 3 count, so the result is
    /// false.
    /// </summary>
    public static bool CheckAllStuffItemQOH(Metadata.ItemSyntheticFormulaTemplate temp)
    {
        if (temp == null)
        {
            return false;
        }

        if (temp.stuffItems == null)
        {
            return true;
        }

        bool checkAll = true;
        foreach(var item in temp.stuffItems)
        {
            int nCount = 0;
            var v = GameSingleton.GetZeroTypeBagItems().GetBagItemsById(item.itemID);
            foreach(var iv in v)
            {
                bool isBinded = true;
                if(item.is_needBinded)
                    isBinded = (iv.State & 1) != 0;
                bool isActive = true;
                if(item.is_cost)
                    isActive = !iv.Active;
                if(!iv.OutOfDate && isBinded && isActive)
                    nCount += iv.Count;
            }
            if(nCount < item.itemNum)
            {
                checkAll = false;
                break;
            }
        }
        return checkAll;
    }

    /// <summary>
    /// Returns whether every condition is met. Conditions are combined with AND, while within one
    /// condition any single item held in its required number is enough. A null formula gives false,
    /// a null id list gives true, and an id with no condition template is skipped. A stack counts
    /// only if it is not out of date, is bound when required, and has ExpireDate 0 when
    /// is_needForever is set. Example: a condition asks for item A ×2 or item B ×1, so holding one
    /// B passes.
    /// </summary>
    public static bool CheckAllSyntheticCond(Metadata.ItemSyntheticFormulaTemplate temp)
    {
        if (temp == null)
        {
            return false;
        }

        if (temp.syntheticCondIds == null)
        {
            return true;
        }

        bool checkAll = true;
        foreach (int condID in temp.syntheticCondIds)
        {
            Metadata.ItemSyntheticConditionTemplate condTemp = Metadata.Template.GetValue(condID) as Metadata.ItemSyntheticConditionTemplate;
            if (condTemp != null)
            {
                bool checkOk = false;

                if (!checkOk)
                {
                    foreach (var condItem in condTemp.items)
                    {
                        int nCount = 0;
                        var v = GameSingleton.GetZeroTypeBagItems().GetBagItemsById(condItem.itemID);
                        foreach (var iv in v)
                        {
                            bool isForever = true;
                            if (condItem.is_needForever)
                                isForever = (iv.ExpireDate == 0);
                            bool isBinded = true;
                            if (condItem.is_needBinded)
                                isBinded = (iv.State & 1) != 0;
                            if (!iv.OutOfDate && isForever && isBinded)
                                nCount += iv.Count;
                        }
                        if (nCount >= condItem.itemNum)
                        {
                            checkOk = true;
                            break;
                        }
                    }
                }

                // The first unmet condition ends the loop with false.
                checkAll = checkAll && checkOk;

                if (!checkAll)
                {
                    break;
                }
            }
        }
        return checkAll;
    }

    /// <summary>
    /// Applies the same any-of rule as a single condition in CheckAllSyntheticCond: true once one
    /// item's filtered count reaches its itemNum. Unlike that method, a null array returns false.
    /// </summary>
    public static bool CheckSyntheticCondItems(Metadata.ConditionItemInfo[] condItems)
    {
        bool checkOk = false;
        if (condItems != null)
        {
            foreach (var condItem in condItems)
            {
                int nCount = 0;
                var v = GameSingleton.GetZeroTypeBagItems().GetBagItemsById(condItem.itemID);
                foreach (var iv in v)
                {
                    bool isForever = true;
                    if (condItem.is_needForever)
                        isForever = (iv.ExpireDate == 0);
                    bool isBinded = true;
                    if (condItem.is_needBinded)
                        isBinded = (iv.State & 1) != 0;
                    if (!iv.OutOfDate && isForever && isBinded)
                        nCount += iv.Count;
                }
                if (nCount >= condItem.itemNum)
                {
                    checkOk = true;
                    break;
                }
            }
        }
        return checkOk;
    }
    
    /// <summary>
    /// Single-item form of the same count: true when the filtered stacks total at least itemNum,
    /// and false for null.
    /// </summary>
    public static bool CheckSyntheticCondItemNum(Metadata.ConditionItemInfo condItem)
    {
        if (null == condItem)
        {
            return false;
        }
        
        int nCount = 0;
        var v = GameSingleton.GetZeroTypeBagItems().GetBagItemsById(condItem.itemID);
        foreach (var iv in v)
        {
            bool isForever = true;
            if (condItem.is_needForever)
                isForever = (iv.ExpireDate == 0);
            bool isBinded = true;
            if (condItem.is_needBinded)
                isBinded = (iv.State & 1) != 0;
            if (!iv.OutOfDate && isForever && isBinded)
                nCount += iv.Count;
        }
        if (nCount >= condItem.itemNum)
        {
            return true;
        }
        
        return false;
    }

    /// <summary>
    /// Refreshes what a synthesis changes: the balance, the rebuilt material rows and the button
    /// state. It reads the stored formula, so Show must have run; the sprites and condition text
    /// stay as Show set them.
    /// </summary>
    public void UpdateUI()
    {
        switch (itemTemplate.money_type)
        {
            case Metadata.MoneyType.GameCoin:
                this.Label_moneyLeft.text = LocalPlayer.GetInstance().GameCoinAmount().ToString();
                break;
            case Metadata.MoneyType.R:
                this.Label_moneyLeft.text = LocalPlayer.GetInstance().RMoney().ToString();
                break;
            case Metadata.MoneyType.RAll:
                this.Label_moneyLeft.text = (LocalPlayer.GetInstance().RMoney() + LocalPlayer.GetInstance().BindingMoney()).ToString();
                break;
            case Metadata.MoneyType.RBinding:
                this.Label_moneyLeft.text = LocalPlayer.GetInstance().BindingMoney().ToString();
                break;
        }

        this.list_meterials.RemoveAll();

        foreach (var m in itemTemplate.stuffItems)
        {
            this.list_meterials.AddItem<StuffItemRangeHandler>(new UIStuffItemData(m));
        }

        Button_synthesize.isEnabled = CheckAllStuffItemQOH(itemTemplate) && CheckAllSyntheticCond(itemTemplate);
        NGUITools.SetActive(Button_synthesize.transform.GetChildByName("F_plane").gameObject, Button_synthesize.isEnabled);
    }

    /// <summary>
    /// Toggling the effect off before on restarts it, even when it is still active from the
    /// previous synthesis.
    /// </summary>
    public void OnSynthetic(ItemCombine_Re cmd)
    {
        UpdateUI();
		effect.SetActive(false);
		effect.SetActive(true);
    }
}
