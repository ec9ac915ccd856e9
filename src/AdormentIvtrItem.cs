/*
 * Inventory item for an adornment worn at one equip location, whose expiry puts the other used
 * items back on the avatar and takes this one off when it is no longer active. Expire collects the
 * IDs of OtherUsedItems and, depending on the current world, re-adds them on the local player's
 * avatar at once, on the hall page's stage character in a coroutine, or both. Item displays
 * displaced by these changes are gathered and then destroyed and disposed.
 */
using UnityEngine;
using System.Collections.Generic;
using Gameplay;
using ListItems;

internal class AdormentIvtrItem : IvtrItem
{
    public AdormentIvtrItem(Metadata.AdormentTemplate tmp, int createDate, int expireDate, LANRAREL.Common.Octets data)
        : base(tmp, createDate, expireDate, data)
    {
        Capacity = 1;
        Pos = tmp.equip_location;
        // Only bit 0 of is_only_mesh is read; other bits are ignored.
        IsOnlyMesh = 1 == (tmp.is_only_mesh & 0x1);
        Type = Metadata.ItemType.IT_ADORMENT;
    }

    public override void Expire()
    {
        List<int> elements = new List<int>();
        foreach (IvtrItem item in OtherUsedItems)
        {
            elements.Add(item.ID);
        }

        List<ItemDisplay> removeItems = new List<ItemDisplay>();
        // In the wait room all work is deferred to the coroutine, which waits for the stage
        // avatar's items to finish loading.
        if (WorldBase.Current().WorldType() == Metadata.WorldType.WaitRoom)
        {
            Game.StartCoroutine(_CoEquipChangeInWaitRoom(elements));
        }
        else if (WorldBase.Current().WorldType() == Metadata.WorldType.RoleCreateRoom)
        {
            // The role-create room updates the stage character in the coroutine and the local
            // player's avatar right away.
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
            // In other worlds an inactive item is taken off its slot at once; a null result means
            // nothing was at Pos.
            if (!Active)
            {
                ItemDisplay remove = character.TakeItemAt(Pos);
                if (remove != null)
                {
                    removeItems.Add(remove);
                }
            }
        }

        // Covers only displays gathered here; each coroutine destroys and disposes its own list.
        foreach (ItemDisplay remove in removeItems)
        {
            remove.DestroyObject();
            remove.Dispose();
        }
    }

    private System.Collections.IEnumerator _CoEquipChangeInWaitRoom(List<int> elements)
    {
        HallRoomPage controller = UIControllerManager.GetUIController<HallRoomPage>("UIWaitHallController");
        // Without the hall page or its stage the coroutine ends before touching any avatar.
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

        // Yields one frame per pass until the avatar's items are ready, so the removal at Pos sees
        // the re-added items.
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
            
            // The same slot is also cleared on the local player's avatar so both views match.
            ItemDisplay item2 = LocalPlayer.GetInstance().ActiveController().TakeItemAt(Pos);
            if (item2 != null)
            {
                removeItems.Add(item2);
            }
        }

        // The remaining steps, re-entering the stage and destroying the gathered displays, run
        // only while the world is the role-create room.
        if (WorldBase.Current().WorldType() != Metadata.WorldType.RoleCreateRoom)
        {
            yield break;
        }
        Vector3 pos = player.Position();
        Quaternion rot = player.Rotation();
        // Entering resets the stage presenter, so position and rotation are saved before and
        // restored after.
        player.Enter(Metadata.WorldType.RoleCreateRoom);
        player.Position(pos);
        player.Rotation(rot);

        foreach (ItemDisplay remove in removeItems)
        {
            remove.DestroyObject();
            remove.Dispose();
        }
    }

    /// <summary>
    /// Runs the same steps as _CoEquipChangeInWaitRoom; Expire starts it only in the role-create
    /// room.
    /// </summary>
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
