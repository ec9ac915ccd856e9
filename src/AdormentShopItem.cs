/*
 * Wraps an adornment template as a shop item and dresses or undresses a preview character when the
 * item is selected or deselected in the shop. Both paths change the worn item first and then
 * rebuild the rest of the outfit. The outfit comes from the local player's equipment when the
 * shop's gender matches the local player's, and from gender defaults otherwise. The displays taken
 * off go to the CoShow coroutine, and a static counter shared by all instances triggers a garbage
 * collection now and then.
 */
using System.Collections.Generic;
using Gameplay;
using Metadata;
using LANRAREL;
using ListItems;

/// <summary>
/// 配饰商品
/// </summary>
class AdormentShopItem : ShopItem
{
    public AdormentShopItem(ShopItemTemplate item, AdormentTemplate tmp)
        : base(item, tmp)
    {
        // With no adornment template only the base fields are set, and Pos, IsOnlyMesh and
        // ItemType keep their defaults.
        if (tmp == null)
        {
            return;
        }

        Pos = tmp.equip_location;
        // Only bit 0 counts: is_only_mesh 3 gives true, 2 gives false.
        IsOnlyMesh = (1 == (tmp.is_only_mesh & 0x1));//非骨骼挂件
        ItemType = ItemType.IT_ADORMENT;
    }

    private static int GC_COUNT = 0;
    
    public override void OnSelected(CharacterPresenter demoPlayer, bool selected)
    {
        if (demoPlayer == null)
        {
            return;
        }

        // Collects the displays that come off the preview so CoShow receives them; it stays empty
        // when nothing is replaced or removed.
        List<ItemDisplay> dispay = new List<ItemDisplay>();

        if (selected)
        {
            ItemDisplay item = demoPlayer.Character().FindItemById(ItemID);

            // The item is only added when not already worn, and the displays returned are the ones
            // it displaced.
            if (item == null)
            {
                dispay.AddRange(demoPlayer.Character().AddItemByIdReplacing(ItemID));
            }
            if (UIControllerManager.GetUIController<ShopController>("UIShopController").GetGender() == LocalPlayer.GetInstance().CurrentGender())
            {
                demoPlayer.Character().CopyItemsFrom(LocalPlayer.GetInstance().ActiveController());
                DefaultEquips.ApplyDefaultEquips(demoPlayer.Character());
            }
            else if (demoPlayer.Character().CharacterGender() == Gender.Female)
            {
                DefaultEquips.ApplyFemaleDefaults(demoPlayer.Character());
            }
            else
            {
                DefaultEquips.ApplyMaleDefaults(demoPlayer.Character());
            }
            Game.StartCoroutine(CoShow(demoPlayer, this, dispay));
        }
        else
        {
            ItemDisplay iTemp = demoPlayer.Character().FindItemById(ItemID);
            if (iTemp != null)
            {
                // Removes by the slot the worn display reports, not by item id.
                ItemDisplay idp = demoPlayer.Character().TakeItemAt(iTemp.Pos);
                if (idp != null)
                {
                    dispay.Add(idp);
                }
                if (UIControllerManager.GetUIController<ShopController>("UIShopController").GetGender() == LocalPlayer.GetInstance().CurrentGender())
                {
                    demoPlayer.Character().CopyItemsFrom(LocalPlayer.GetInstance().ActiveController());
                    DefaultEquips.ApplyDefaultEquips(demoPlayer.Character());
                }
                else if (demoPlayer.Character().CharacterGender() == Gender.Female)
                {
                    DefaultEquips.ApplyFemaleDefaults(demoPlayer.Character());
                }
                else
                {
                    DefaultEquips.ApplyMaleDefaults(demoPlayer.Character());
                }
            }
            Game.StartCoroutine(CoShow(demoPlayer, this, dispay));
        }

        // Counts calls in both directions: calls 1 to 5 only count, and the sixth reaches 6, which
        // resets it and collects, so collection runs on every sixth selection change across all
        // adornment items.
        GC_COUNT++;
        if (GC_COUNT > 5)
        {
            GC_COUNT = 0;
            Game.CollectGarbage();
        }
    }

    public bool IsOnlyMesh
    {
        get;
        private set;
    }
}
