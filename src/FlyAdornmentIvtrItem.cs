/*
 * Builds a flying accessory from its template and, when it expires, dresses the character again
 * with the items still in use. Expire picks a path by world type. The wait room hands all work to
 * a coroutine. The role-create room starts a coroutine for the hall presenter and also updates the
 * local player's controller at once. Any other world updates only that controller. The coroutines
 * add items, poll each frame until loading finishes, then clear this item's slot if inactive,
 * re-enter the presenter in the role-create room and destroy the replaced displays.
 */
using UnityEngine;
using System.Collections.Generic;
using Gameplay;
using ListItems;

/// <summary>
/// Flying accessory handled like an adornment and sharing its IT_ADORMENT type, so type checks do
/// not tell the two apart.
/// </summary>
internal class FlyAdornmentIvtrItem : IvtrItem
{
    public FlyAdornmentIvtrItem(Metadata.FlyAdornmentTemplate tmp, int createDate, int expireDate, LANRAREL.Common.Octets data)
        : base(tmp, createDate, expireDate, data)
    {
        Capacity = 1;
        // Pos is the equip slot that TakeItemAt empties later when the item is inactive.
        Pos = tmp.equip_location;
        // Only bit 0 is tested, so is_only_mesh 3 gives 3 & 1 = 1, true, while 2 gives 0, false.
        IsOnlyMesh = 1 == (tmp.is_only_mesh & 0x1);
        Type = Metadata.ItemType.IT_ADORMENT;
    }

    public override void Expire()
    {
        // IDs of the other items still worn, re-added so they replace this one.
        List<int> elements = new List<int>();
        // With no other used items nothing is re-added, and only the slot clearing below can
        // change the character.
        foreach (IvtrItem item in OtherUsedItems)
        {
            elements.Add(item.ID);
        }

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
                // AddItemByIdReplacing returns the displays it displaced; they are gathered so the
                // loop at the end destroys them.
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
            // Only an inactive item has its slot emptied; an active one stays worn.
            if (!Active)
            {
                ItemDisplay remove = character.TakeItemAt(Pos);
                if (remove != null)
                {
                    removeItems.Add(remove);
                }
            }
        }

        // On the wait-room path this list stays empty, because that work runs in the coroutine
        // instead.
        foreach (ItemDisplay remove in removeItems)
        {
            remove.DestroyObject();
            remove.Dispose();
        }
    }

    private System.Collections.IEnumerator _CoEquipChangeInWaitRoom(List<int> elements)
    {
        // A missing hall page or stage ends the coroutine before anything is added, so the
        // presenter is left unchanged.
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

        // Waits for asynchronous item loading before removing anything.
        while (!character.AreItemsReady())
        {
            // Yielding null resumes on the next frame; polling has no timeout and continues until
            // AreItemsReady is true.
            yield return null;
        }

        // Both the hall presenter and the local player's controller lose the slot when inactive.
        if (!Active)
        {
            // Active is read after the wait, so its value when loading finishes decides whether
            // the slot is cleared.
            ItemDisplay item = character.TakeItemAt(Pos);
            if (item != null)
            {
                removeItems.Add(item);
            }
            
            // TakeItemAt returns null for an empty slot, which is why each result is checked
            // before it is collected.
            ItemDisplay item2 = LocalPlayer.GetInstance().ActiveController().TakeItemAt(Pos);
            if (item2 != null)
            {
                removeItems.Add(item2);
            }
        }

        // The wait-room coroutine exits here unless the world changed to the role-create room
        // meanwhile.
        if (WorldBase.Current().WorldType() != Metadata.WorldType.RoleCreateRoom)
        {
            yield break;
        }
        // Re-entry resets the transform, so the current one is saved and restored.
        Vector3 pos = player.Position();
        Quaternion rot = player.Rotation();
        // Enter runs between saving and restoring, so the presenter keeps its placement.
        player.Enter(Metadata.WorldType.RoleCreateRoom);
        player.Position(pos);
        player.Rotation(rot);

        foreach (ItemDisplay remove in removeItems)
        {
            remove.DestroyObject();
            remove.Dispose();
        }
    }

    private System.Collections.IEnumerator _CoEquipChangeInRoleCreateRoom(List<int> elements)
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

        // Same flow as the wait-room coroutine, started from the role-create branch of Expire.
        while (!character.AreItemsReady())
        {
            yield return null;
        }

        if (!Active)
        {
            ItemDisplay item = character.TakeItemAt(Pos);
            if (item != null)
            {
                removeItems.Add(item);
            }

            ItemDisplay item2 = LocalPlayer.GetInstance().ActiveController().TakeItemAt(Pos);
            if (item2 != null)
            {
                removeItems.Add(item2);
            }
        }

        // If the world left the role-create room during the wait, the coroutine stops before
        // re-entering.
        if (WorldBase.Current().WorldType() != Metadata.WorldType.RoleCreateRoom)
        {
            yield break;
        }
        Vector3 pos = player.Position();
        Quaternion rot = player.Rotation();
        player.Enter(Metadata.WorldType.RoleCreateRoom);
        player.Position(pos);
        player.Rotation(rot);

        foreach (ItemDisplay remove in removeItems)
        {
            remove.DestroyObject();
            remove.Dispose();
        }
    }

    public bool IsOnlyMesh { get; private set; }
}
