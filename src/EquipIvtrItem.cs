/*
 * Inventory item for one equipment piece whose expiry re-equips the other used items on the
 * avatar. Expire chooses by world: the wait room defers to a coroutine on the hall page's stage
 * character, the role-create room runs another coroutine and also updates the local player's
 * avatar, and other worlds update only the local player. Displays returned as displaced are
 * destroyed and disposed. Unlike the adornment item, expiry takes nothing off this item's own
 * slot. ComputeMoney reads one of three shop prices by time slot.
 */
using UnityEngine;
using System.Collections.Generic;
using Gameplay;
using ListItems;

internal class EquipIvtrItem : IvtrItem
{
    public EquipIvtrItem(Metadata.EquipmentTemplate tmp, int createDate, int expireDate, LANRAREL.Common.Octets data)
        : base(tmp, createDate, expireDate, data)
    {
        Capacity = 1;
        Type = Metadata.ItemType.IT_EQUIP;
    }

    public override void Expire()
    {
        List<int> elements = new List<int>();
        foreach (IvtrItem item in OtherUsedItems)
        {
            elements.Add(item.ID);
        }

        // Collects only displays displaced synchronously; the coroutines destroy their own.
        List<ItemDisplay> removeItems = new List<ItemDisplay>();
        if (WorldBase.Current().WorldType() == Metadata.WorldType.WaitRoom)
        {
            Game.StartCoroutine(_CoEquipChangeInWaitRoom(elements));
        }
        else if (WorldBase.Current().WorldType() == Metadata.WorldType.RoleCreateRoom)
        {
            Game.StartCoroutine(_CoEquipChangeInRoleCreateRoom(elements));
            AvatarBuilder character = LocalPlayer.GetInstance().ActiveController();
            foreach (int element in elements)
            {
                removeItems.AddRange(character.AddItemByIdReplacing(element));
            }
        }
        else
        {
            AvatarBuilder character = LocalPlayer.GetInstance().ActiveController();
            foreach (int element in elements)
            {
                removeItems.AddRange(character.AddItemByIdReplacing(element));
            }
        }
        
        foreach (ItemDisplay remove in removeItems)
        {
            remove.DestroyObject();
            remove.Dispose();
        }
    }

    private System.Collections.IEnumerator _CoEquipChangeInRoleCreateRoom(List<int> elements)
    {
        HallRoomPage controller = UIControllerManager.GetUIController<HallRoomPage>("UIWaitHallController");
        // Ends at once when the hall page or its stage is missing.
        if (controller == null || controller.CurrentStage() == null)
        {
            yield break;
        }
        CharacterPresenter player = controller.CurrentStage();
        AvatarBuilder character = player.Character();

        List<ItemDisplay> removeItems = new List<ItemDisplay>();
        foreach (int element in elements)
        {
            removeItems.AddRange(character.AddItemByIdReplacing(element));
        }

        // Polls once per frame until the avatar's items are ready.
        while (!character.AreItemsReady())
        {
            yield return null;
        }

        // Re-entering and cleanup happen only if the world is still the role-create room once
        // loading finishes.
        if (WorldBase.Current().WorldType() != Metadata.WorldType.RoleCreateRoom)
        {
            yield break;
        }
        Vector3 pos = player.Position();
        Quaternion rot = player.Rotation();
        // Position and rotation are saved around Enter so the character keeps its pose.
        player.Enter(Metadata.WorldType.RoleCreateRoom);
        player.Position(pos);
        player.Rotation(rot);

        foreach (ItemDisplay remove in removeItems)
        {
            remove.DestroyObject();
            remove.Dispose();
        }
    }

    private System.Collections.IEnumerator _CoEquipChangeInWaitRoom(List<int> elements)
    {
        HallRoomPage controller = UIControllerManager.GetUIController<HallRoomPage>("UIWaitHallController");
        if (controller == null || controller.CurrentStage() == null)
        {
            yield break;
        }
        CharacterPresenter player = controller.CurrentStage();
        AvatarBuilder character = player.Character();

        List<ItemDisplay> removeItems = new List<ItemDisplay>();
        foreach (int element in elements)
        {
            removeItems.AddRange(character.AddItemByIdReplacing(element));
        }

        // Unlike the role-create coroutine, the stage is not re-entered; displaced displays are
        // destroyed as soon as loading finishes.
        while (!character.AreItemsReady())
        {
            yield return null;
        }

        foreach (ItemDisplay remove in removeItems)
        {
            remove.DestroyObject();
            remove.Dispose();
        }
    }

    public override int ComputeMoney(int timeslot)
    {
        ShopItem shopItem = Shop.FindItemInShop(ID);
        int money = 0;
        // Slots map in reverse: 0 reads Price3, 1 reads Price2, 2 reads Price1, and any other slot
        // gives 0.
        if (timeslot == 0)
        {
            money += shopItem.Price3;
        }
        else if (timeslot == 1)
        {
            money += shopItem.Price2;
        }
        else if (timeslot == 2)
        {
            money += shopItem.Price1;
        }
        if (Data == null || Data.size() == 0)
        {
            return money;
        }
        return money;
    }
}
