/*
 * Builds and shows the context menu for an inventory item. Show stores the target and requests the
 * menu UI. When the UI arrives, BuildMenu fills the entries from the item's state, its templates
 * and the synthesis formulas. It then either runs a lone entry directly or shows the list with a
 * closing entry. A click runs the entry's callback and hides the menu; each callback acts on the
 * stored item through another controller.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace ActivityControllers
{
    public class ItemContextMenuController : ListItems.ControllerBase {
        private UIDlgItemContextMenu menuDialog;
        private Metadata.ItemBagMenuItemName menuNames;
        public class ContextMenuEntry : DanceGame.ListItemData {
            public string Text;
            public Notify Callback; // 点击菜单时需要调用的回调函数.
            public delegate void Notify();
        }
        private List<ContextMenuEntry> entries = new List<ContextMenuEntry>();
        private IvtrItem item = null;
        public ItemContextMenuController(string name) : base(name) {
            // The menu labels are read once, at construction, and reused for every menu.
            menuNames = Metadata.Config.Item<Metadata.ItemBagMenuItemName>();
        }

        public void SetContextMenu(UIDlgItemContextMenu menu) {
            menuDialog = menu;
        }

        public override System.Collections.IEnumerator CreateRoutine()
        {
            return null;
        }

        public void Show(IvtrItem target) {
            item = target;
            DanceGame.DialogManager.Instance().GetUI( typeof( UIDlgItemContextMenu ), OnUIOpenned);
        }

        private void BuildMenu() {
            entries.Clear();
            menuDialog.SetItemName(item.Name, item.NameColor);
            if(item != null) {
                // An expired item offers only renew and destroy, and each needs its backup
                // template flag to be 1.
                if(item.OutOfDate == true) {//当前物品过期
                    if(item.BackupTemplate.can_recharge == 1) {//可续费
                        entries.Add(new ContextMenuEntry() { Text = menuNames.renew, Callback = Renew });//续费
                    }
                    if(item.BackupTemplate.can_sell == 1) {//可丢弃
                        entries.Add(new ContextMenuEntry() { Text = menuNames.destroy, Callback = ConfirmDestroy });//丢弃
                    }
                } else {
                    UnityEngine.Debug.Log(item.Name + "  " + item.Type);
                    // Horns and action items get no use or equip entry. Adornments and equipment
                    // show equip or unequip according to their Active state; other items show use.
                    if(item.Type != Metadata.ItemType.IT_HORN && item.Type != Metadata.ItemType.IT_ACTION) {
                        if(item is AdormentIvtrItem || item is EquipIvtrItem) { //道具不为物品小喇叭时 且。道具装备或者饰品
                            if(item.Active == false) {
                                entries.Add(new ContextMenuEntry() { Text = menuNames.equip, Callback = Equip }); // 装备.
                            } else {
                                entries.Add(new ContextMenuEntry() { Text = menuNames.unequip, Callback = Unequip }); // 卸下装备.
                            }
                        } else {//道具为非装备物品或者饰品
                            entries.Add(new ContextMenuEntry() { Text = menuNames.use, Callback = UseSelectedItem }); // 使用.
                        }
                    }
                    // Giving needs an item that is not active and can be given.
                    if(item.Active == false&&item.CanGive==true) {
                        entries.Add(new ContextMenuEntry() { Text = menuNames.give, Callback = Give }); // 赠送.
                    } 
                    // 是否能合成道具？
                    bool synthetic = false;
                    // At most one synthesis entry is added. The first non-hidden formula for the
                    // player's gender, or for Both, that lists this item as a material ends both
                    // loops.
                    foreach(var v in Metadata.Template.AllItems<Metadata.ItemSyntheticFormulaTemplate>()) {
                        if(v.gender == Metadata.Gender.Both || v.gender == global::Gameplay.LocalPlayer.GetInstance().CurrentGender()) {
                            if(!v.is_hide) { // 不显示隐藏的合成公式。
                                for(int i = 0; i < v.stuffItems.Length; i++) { // 遍历材料物品。
                                    if(v.stuffItems[i].itemID == item.ID) { // 如果材料物品列表中包含当前物品.
                                        entries.Add(new ContextMenuEntry() { Text = menuNames.synthetic, Callback = OpenSynthetic }); // 合成.
                                        synthetic = true;
                                        break; // 只需要添加一次.
                                    }
                                }
                                if(synthetic)
                                    break;
                            }
                        }
                    }
                }
            }
            // A single entry other than destroy runs at once, without showing the menu. Delegate
            // equality compares target and method, so the new ConfirmDestroy delegate matches the
            // stored one. A lone destroy entry still goes through the menu, and an empty list
            // shows nothing.
            if(entries.Count == 1 &&entries[0].Callback != new ContextMenuEntry.Notify(ConfirmDestroy))
			{
				entries[0].Callback();
				return;
			}
			else if(entries.Count == 0)
			{
				return ;
			}
													// The closing entry has no callback, so clicking it
													// only hides the menu.
													entries.Add(new ContextMenuEntry() { Text = Metadata.Config.Item<Metadata.PlayerMenu>().Close});
			menuDialog.DoModal();
			menuDialog.RefreshMenu(entries.ToArray());
		}

		public void OnMenuEntryClicked(ContextMenuEntry entry) {
			if(entry.Callback != null) {
				entry.Callback();
			}
			menuDialog.Show(false); // 隐藏本界面。
		}
		private void OpenSynthetic() {
			ListItems.SyntheticController synthetic = ListItems.UIControllerProvider.GetSynthetic();
			synthetic.OpenQuickSynthetic(item.ID);
		}
		private void UseSelectedItem() {
			// Equip and Unequip also end up here; the inventory position and pocket flag identify
			// the item to the bag controller.
			ItemBagController bag = UIControllerManager.GetUIController<ItemBagController>("UIItemBagController");
			bag.UseItem(item.PosInInventory,item.isBabyItem);
		}
		private void Renew() {
			ItemRenewController renew = UIControllerManager.GetUIController<ItemRenewController>("UIRenewController");
			renew.Open(item);
		}
		/// <summary>
		/// The sale is sent only when the player confirms the prompt.
		/// </summary>
		private void ConfirmDestroy() {
			Metadata.ItemBagConfig config = Metadata.Config.Item<Metadata.ItemBagConfig>();
			ListItems.PopupMessage message = ListItems.SysMessageController.Popup(config.will_del, ListItems.PopupMessage.MessageBoxStyle.Confirm);
			message.OnOk = SellItem;
		}

		private void Unequip() {
			UseSelectedItem();
		}

		private void Equip() {
			UseSelectedItem();
		}

		private void Give() {
			ListItems.GiveController give = UIControllerManager.GetUIController<ListItems.GiveController>("UIGiveController");
			give.GiveSingleItem(item);
		}

		void OnUIOpenned(UnityEngine.Component obj) {
			BuildMenu();
		}

		private void SellItem(global::ListItems.MessageContext context) {
			// The stored item is read when OK is pressed, not when the prompt opened.
			global::Gameplay.ProtocolSender.SendCommand(new global::LANRAREL.ItemSell() {
				pos = this.item.PosInInventory,
				pocket_type = (byte)this.item.isBabyItem
			});
		}
	}
}
