/*
 * Drives one list row that shows three inventory items side by side in left, middle and right
 * columns. OnUpdateItem first calls FindCtrl, which finds each column's widgets by child path once
 * and wires click and hint handlers. It then calls UpdateItemInSlot for each column with the
 * matching ItemPictureSlots entry. Index i of slots, icons and the data's slots always refers to
 * the same column. Clicks open the bag controller's context menu for that item, and hints show the
 * item's hint over the column's checkbox.
 */
using UnityEngine;
using ActivityControllers;
using App.Layout;
using DanceGame;
using Gameplay;
using ListItems;

public class ItemBagListItemUI : UIListItemBase
{
	/// <summary>
	/// Holds one descriptive string per column: "null" after Clear, a marker when no finished
	/// picture exists, or the template ID and name once an icon is rendered.
	/// </summary>
	public string[] icons = new string[3] { string.Empty, string.Empty, string.Empty };

	/// <summary>
	/// Holds the widget references for one column, filled by FindCtrl from the row's child
	/// hierarchy, plus the column's current picture.
	/// </summary>
	public class _Item
	{
		public UICheckbox _Checkbox_item;

		public UILabel name;

		public UILabel price;

		public UITexture _Texture_itemIcon;

		public UILabel _Label_ExpireLeft;
		public UISprite _Sprite_ExpireLeft;
		public UILabel stack;
		public GameObject stackholder;
		public PictureItem pictureItem;
		public bool inited = false;

		public UISprite _Sprite_itemColor;

		public UILabel _Label_compose;

		public UISprite _Sprite_compose;
	}

	/// <summary>
	/// Entries stay null until FindCtrl creates them; index 0, 1 and 2 are the left, middle and
	/// right columns.
	/// </summary>
	public _Item[] slots = new _Item[3];

	/// <summary>
	/// Resets a column that has no item; icons gets the literal text "null", not a null reference.
	/// </summary>
	private void Clear(int i)
	{
		slots[i].pictureItem = null;
		slots[i].inited = false;
		icons[i] = "null";
	}

	/// <summary>
	/// Each column's click handler passes a fixed index, so OnClickItem serves all three.
	/// </summary>
	private void OnClickItemLeft(GameObject go)
	{
		OnClickItem(0);
	}

	private void OnClickItemMid(GameObject go)
	{
		OnClickItem(1);
	}

	private void OnClickItemRight(GameObject go)
	{
		OnClickItem(2);
	}

	/// <summary>
	/// Looks up the inventory item behind data slot 0 and shows its hint anchored to the left
	/// checkbox's collider; nothing is shown when the data, the slot or the inventory item is
	/// missing.
	/// </summary>
	void OnHintLeft()
	{
		ItemPictureSlots itemPictureSlots = (ItemPictureSlots)Proxy.GetItemData();
		if (itemPictureSlots != null && itemPictureSlots.slots[0] != null)
		{
			IvtrItem ivtrItem = Game.Instance.Inventory.GetItemAt(itemPictureSlots.slots[0].slotIndex);
			if (ivtrItem != null)
			{
				ItemHintController.Show(ivtrItem.ID, slots[0]._Checkbox_item.collider as BoxCollider);
			}
		}
	}
	void OnHintMid()
	{
		ItemPictureSlots itemPictureSlots = (ItemPictureSlots)Proxy.GetItemData();
		if (itemPictureSlots != null && itemPictureSlots.slots[1] != null)
		{
			IvtrItem ivtrItem = Game.Instance.Inventory.GetItemAt(itemPictureSlots.slots[1].slotIndex);
			if (ivtrItem != null)
			{
				ItemHintController.Show(ivtrItem.ID, slots[1]._Checkbox_item.collider as BoxCollider);
			}
		}
	}
	void OnHintRight()
	{
		ItemPictureSlots itemPictureSlots = (ItemPictureSlots)Proxy.GetItemData();
		if (itemPictureSlots != null && itemPictureSlots.slots[2] != null)
		{
			IvtrItem ivtrItem = Game.Instance.Inventory.GetItemAt(itemPictureSlots.slots[2].slotIndex);
			if (ivtrItem != null)
			{
				ItemHintController.Show(ivtrItem.ID, slots[2]._Checkbox_item.collider as BoxCollider);
			}
		}
	}

	/// <summary>
	/// Unchecks the clicked checkbox, then, for an occupied slot, opens the bag controller's
	/// context menu at the item's inventory position and refreshes the row. It expects bound
	/// ItemPictureSlots data and an inventory item at slotIndex.
	/// </summary>
	private void OnClickItem(int slot)
	{
		slots[slot]._Checkbox_item.isChecked = false;
		ItemPictureSlots itemPictureSlots = Proxy.GetItemData() as ItemPictureSlots;
		if (itemPictureSlots.slots[slot] != null)
		{
			ItemBagController uIController = UIControllerManager.GetUIController<ItemBagController>("UIItemBagController");
			IvtrItem ivtrItem = Game.Instance.Inventory.GetItemAt(itemPictureSlots.slots[slot].slotIndex);
			uIController.OpenItemContextMenu(ivtrItem.PosInInventory);
			Proxy.RefreshItemUI();
		}
	}

	/// <summary>
	/// Returns at once if any widget is missing. It hides and clears the column for an empty slot.
	/// Otherwise it shows the name, stack count, active state, countdown, icon, expiry marker,
	/// compose marker and name-color sprite.
	/// </summary>
	private void UpdateItemInSlot(ActivityControllers.ItemSlot item, int i, UICheckbox check, UILabel name, UILabel expire)
	{
		if (check == null || name == null || expire == null)
		{
			return;
		}
		if (item == null)
		{
			NGUITools.SetActive(check.gameObject, false);
			NGUITools.SetActive(name.gameObject, false);
			NGUITools.SetActive(expire.gameObject, false);
			Clear(i);
			return;
		}
		NGUITools.SetActive(check.gameObject, true);
		NGUITools.SetActive(name.gameObject, true);
		NGUITools.SetActive(expire.gameObject, true);
		// The row data keeps only slotIndex, so the item itself is read from the inventory on
		// every update.
		IvtrItem ivtrItem = Game.Instance.Inventory.GetItemAt(item.slotIndex);
		name.text = ivtrItem.Name;
		// The count group shows only for items that can pile. For example, pilelimit 99 with Count
		// 5 shows "5", while pilelimit 1 hides the group.
		if (ivtrItem.BackupTemplate.pilelimit > 1)
		{
			ExtendedGameObject.SetActiveDeeply(slots[i].stackholder, true);
			slots[i].stack.text = ivtrItem.Count.ToString();
		}
		else
		{
			ExtendedGameObject.SetActiveDeeply(slots[i].stackholder, false);
		}
		// Active items appear checked; otherwise the checkbox goes back to its reset state.
		if (ivtrItem.Active)
		{
			check.isChecked = true;
		}
		else
		{
			check.Reset();
		}
		bool flag = false;
		Metadata.ItemBagConfig itemBagConfig = Metadata.Config.Item<Metadata.ItemBagConfig>();
		// The countdown compares ExpireDate with server time and uses the configured words for
		// forever, day, hour, minute, second and expired.
		expire.text = TimeFormatter.FormatCountdown(ivtrItem.ExpireDate, Game.Instance.CurrentTimeServer, itemBagConfig.forever, itemBagConfig.day, itemBagConfig.hour, itemBagConfig.minute, itemBagConfig.second, itemBagConfig.outofdate, ref flag);
		slots[i].pictureItem = item.itemDisplay as PictureItem;
		// Until the slot's display is a PictureItem that has finished loading, the texture is made
		// invisible with alpha 0 instead of being deactivated.
		if (slots[i].pictureItem == null || !slots[i].pictureItem.IsDone)
		{
			icons[i] = "null(type not picture)";
			slots[i]._Texture_itemIcon.alpha = 0;
		}
		else
		{
			icons[i] = "ID=" + slots[i].pictureItem.ID + ",name=" + Metadata.Template.GetValue<Metadata.IvtrItemTemplate>(slots[i].pictureItem.ID).name;
			slots[i].pictureItem.Render(slots[i]._Texture_itemIcon.gameObject);
		}
		// The expired label and sprite are shown exactly when the item is out of date.
		ExtendedGameObject.SetActiveDeeply(slots[i]._Label_ExpireLeft.gameObject, ivtrItem.OutOfDate);
		ExtendedGameObject.SetActiveDeeply(slots[i]._Sprite_ExpireLeft.gameObject, ivtrItem.OutOfDate);

		// Scans the synthetic formula templates for the player's gender (or Both) that are not
		// hidden, looking for one whose stuff items include this item's ID. b ends both loops at
		// the first match and turns on the compose marker.
		bool b = false;
		foreach (Metadata.ItemSyntheticFormulaTemplate current in Metadata.Template.AllItems<Metadata.ItemSyntheticFormulaTemplate>())
		{
			if (current.gender == Metadata.Gender.Both || current.gender == LocalPlayer.GetInstance().CurrentGender())
			{
				if (!current.is_hide)
				{
					for (int j = 0; j < current.stuffItems.Length; j++)
					{
						if (current.stuffItems[j].itemID == ivtrItem.ID)
						{
							b = true;
							break;
						}
					}
					if (b)
					{
						break;
					}
				}
			}
		}
		if (b)
		{
			ExtendedGameObject.SetActiveDeeply(slots[i]._Label_compose.gameObject, true);
			ExtendedGameObject.SetActiveDeeply(slots[i]._Sprite_compose.gameObject, true);
		}
		else
		{
			ExtendedGameObject.SetActiveDeeply(slots[i]._Label_compose.gameObject, false);
			ExtendedGameObject.SetActiveDeeply(slots[i]._Sprite_compose.gameObject, false);
		}
		// The item's NameColor picks the color-strip sprite through Shop's lookup table.
		string spriteName = Shop.mapFromColor2Sprite[ivtrItem.NameColor];
		slots[i]._Sprite_itemColor.spriteName = spriteName;
	}

	/// <summary>
	/// Only slots[0] is checked, so once the left column is found, later calls do no work. The
	/// paths differ per column (Checkbox_left, Check_middle, Check_right, and the Left/Mid/Right
	/// expired suffixes), so renamed prefab children break the lookup.
	/// </summary>
	private void FindCtrl()
	{
		if (slots[0] == null || slots[0]._Checkbox_item == null)
		{
			slots[0] = new _Item();
			slots[0]._Checkbox_item = base.gameObject.transform.Find("Checkbox_left").GetComponent<UICheckbox>();
			slots[0].name = base.gameObject.transform.Find("Checkbox_left/Label_nameTag").GetComponent<UILabel>();
			slots[0].price = base.gameObject.transform.Find("Checkbox_left/Label_price").GetComponent<UILabel>();
			slots[0]._Texture_itemIcon = base.gameObject.transform.Find("Checkbox_left/Texture_itemIcon").GetComponent<UITexture>();
			slots[0]._Label_ExpireLeft = base.gameObject.transform.Find("Checkbox_left/Label_expiredLeft").GetComponent<UILabel>();
			slots[0]._Sprite_ExpireLeft = base.gameObject.transform.Find("Checkbox_left/Sprite_expiredLeft").GetComponent<UISprite>();
			slots[0].stack = base.gameObject.transform.Find("Checkbox_left/ctrlgroup_itemNumber/Label_itemNumber").GetComponent<UILabel>();
			slots[0].stackholder = base.gameObject.transform.Find("Checkbox_left/ctrlgroup_itemNumber").gameObject;
			slots[0]._Sprite_itemColor = base.gameObject.transform.Find("Checkbox_left/Sprite_itemColor").GetComponent<UISprite>();
			slots[0]._Label_compose = base.gameObject.transform.Find("Checkbox_left/Label_compose").GetComponent<UILabel>();
			slots[0]._Sprite_compose = base.gameObject.transform.Find("Checkbox_left/Sprite_compose").GetComponent<UISprite>();

			slots[1] = new _Item();
			slots[1]._Checkbox_item = base.gameObject.transform.Find("Check_middle").GetComponent<UICheckbox>();
			slots[1].name = base.gameObject.transform.Find("Check_middle/Label_nameTag").GetComponent<UILabel>();
			slots[1].price = base.gameObject.transform.Find("Check_middle/Label_price").GetComponent<UILabel>();
			slots[1]._Texture_itemIcon = base.gameObject.transform.Find("Check_middle/Texture_itemIcon").GetComponent<UITexture>();
			slots[1]._Label_ExpireLeft = base.gameObject.transform.Find("Check_middle/Label_expiredMid").GetComponent<UILabel>();
			slots[1]._Sprite_ExpireLeft = base.gameObject.transform.Find("Check_middle/Sprite_expiredMid").GetComponent<UISprite>();
			slots[1].stack = base.gameObject.transform.Find("Check_middle/ctrlgroup_itemNumber/Label_itemNumber").GetComponent<UILabel>();
			slots[1].stackholder = base.gameObject.transform.Find("Check_middle/ctrlgroup_itemNumber").gameObject;
			slots[1]._Sprite_itemColor = base.gameObject.transform.Find("Check_middle/Sprite_itemColor").GetComponent<UISprite>();
			slots[1]._Label_compose = base.gameObject.transform.Find("Check_middle/Label_compose").GetComponent<UILabel>();
			slots[1]._Sprite_compose = base.gameObject.transform.Find("Check_middle/Sprite_compose").GetComponent<UISprite>();

			slots[2] = new _Item();
			slots[2]._Checkbox_item = base.gameObject.transform.Find("Check_right").GetComponent<UICheckbox>();
			slots[2].name = base.gameObject.transform.Find("Check_right/Label_nameTag").GetComponent<UILabel>();
			slots[2].price = base.gameObject.transform.Find("Check_right/Label_price").GetComponent<UILabel>();
			slots[2]._Texture_itemIcon = base.gameObject.transform.Find("Check_right/Texture_itemIcon").GetComponent<UITexture>();
			slots[2]._Label_ExpireLeft = base.gameObject.transform.Find("Check_right/Label_expiredRight").GetComponent<UILabel>();
			slots[2]._Sprite_ExpireLeft = base.gameObject.transform.Find("Check_right/Sprite_expiredRight").GetComponent<UISprite>();
			slots[2].stack = base.gameObject.transform.Find("Check_right/ctrlgroup_itemNumber/Label_itemNumber").GetComponent<UILabel>();
			slots[2].stackholder = base.gameObject.transform.Find("Check_right/ctrlgroup_itemNumber").gameObject;
			slots[2]._Sprite_itemColor = base.gameObject.transform.Find("Check_right/Sprite_itemColor").GetComponent<UISprite>();
			slots[2]._Label_compose = base.gameObject.transform.Find("Check_right/Label_compose").GetComponent<UILabel>();
			slots[2]._Sprite_compose = base.gameObject.transform.Find("Check_right/Sprite_compose").GetComponent<UISprite>();
			//Setup onclick
			UIEventListener.Get (slots [0]._Checkbox_item.gameObject).onClick = OnClickItemLeft;
			UIEventListener.Get (slots [1]._Checkbox_item.gameObject).onClick = OnClickItemMid;
			UIEventListener.Get (slots [2]._Checkbox_item.gameObject).onClick = OnClickItemRight;

			UIHintListener.AttachHint (slots [0]._Checkbox_item.gameObject, OnHintLeft);
			UIHintListener.AttachHint (slots [1]._Checkbox_item.gameObject, OnHintMid);
			UIHintListener.AttachHint (slots [2]._Checkbox_item.gameObject, OnHintRight);

			// Icon textures start without a material; UpdateItemInSlot later draws into them
			// through PictureItem.Render.
			for (int i = 0; i < 3; ++i) {
				slots [i]._Texture_itemIcon.material = null;
			}
		}
	}

    /// <summary>
    /// Hands the proxy and this row to ListItemBindingRegistry to apply its item actions.
    /// </summary>
    protected override void OnBindProxy(ListItemProxy proxy)
    {
        ListItemBindingRegistry.Instance().ApplyItemActions(proxy, this);
    }

	/// <summary>
	/// FindCtrl must run first because UpdateItemInSlot reads the widget references. The cast
	/// throws for data of another type, while null data leaves the row unchanged.
	/// </summary>
	protected override void OnUpdateItem(ListItemData d)
	{
		FindCtrl();
		ItemPictureSlots itemPictureSlots = (ItemPictureSlots)d;
		if (itemPictureSlots != null)
		{
			for (int i = 0; i < 3; i++)
			{
				// The price label is passed as the expire argument, so the countdown text is
				// written into that label.
				UpdateItemInSlot(itemPictureSlots.slots[i], i, this.slots[i]._Checkbox_item, this.slots[i].name, this.slots[i].price);
			}
		}
	}
}
