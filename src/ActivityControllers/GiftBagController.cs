/*
 * Lets the player pick one item from a selectable gift bag. LoadGifts reads the bag at an
 * inventory position and stores its template and position. It filters the template's gifts by
 * level and gender into gifts, then requests the UI and opens the stored dialog modally. UseGift
 * writes the chosen template index onto that bag item and uses it. GetGiftDescription builds the
 * text for one index.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ActivityControllers
{
	// 选择礼包中物品。
	public class GiftBagController : ListItems.ControllerBase {
		private UISelectGiftBagDlg dialog;
		public class GiftEntry : DanceGame.ListItemData
		{
			public int GiftIndex; // 在礼包模板中的下标。
			public string Name; // 物品名称。
			public UnityEngine.Color NameColor; // 物品名称颜色。
			public int Count; // 物品个数。
			public string IconName; // 物品图标。
		}
		public List<GiftBagController.GiftEntry> gifts = new List<GiftEntry>();
		private int giftBagPos = -1; // 开启的礼包的道具id.
		private Metadata.GiftBagTemplate template = null;

		public GiftBagController(string name) : base(name) {
		}

		public void UseGift(int giftIndex) {
			GiftBagIvtrItem item = Game.Instance.Inventory.GetItemAt(giftBagPos) as GiftBagIvtrItem;
			if(item != null) {
				item.SelectGiftID = giftIndex;
				item.Use();
			}
			dialog.Show(false);
		}

		public void SetGiftBagDialog(UISelectGiftBagDlg dlg) {
			dialog = dlg;
		}

		public void LoadGifts(int pos) { // 收到打开礼包请求。pos是道具的持久化id。
			IvtrItem item = Game.Instance.Inventory.GetItemAt(pos);
			if(item == null)
				return;
			int ivtrid = item.ID;
			gifts.Clear();
			SetTemplate(Metadata.Template.GetValue(ivtrid) as Metadata.GiftBagTemplate);
			// Kept so that UseGift finds the same bag item again.
			giftBagPos = pos;
			for(int i = 0; i < this.StartRoutine().gifts.Length; i++) {
				Metadata.IvtrItemTemplate ivtrItem = Metadata.Template.GetValue(this.StartRoutine().gifts[i].id) as Metadata.IvtrItemTemplate;
				if(ivtrItem == null)
					continue;
				// A bound of zero means no limit on that side. With bounds 10 and 20, a level 25
				// player fails the upper check and the gift is left out.
				if(this.StartRoutine().gifts[i].level_lower_bound > 0 && global::Gameplay.LocalPlayer.GetInstance().DisplayLevel() < this.StartRoutine().gifts[i].level_lower_bound)
					continue;
				if(this.StartRoutine().gifts[i].level_upper_bound != 0 && global::Gameplay.LocalPlayer.GetInstance().DisplayLevel() > this.StartRoutine().gifts[i].level_upper_bound)
					continue;
				// Both passes every player; an item for one gender is skipped for a player of the
				// other gender.
				if(ivtrItem.gender != Metadata.Gender.Both && ivtrItem.gender != global::Gameplay.LocalPlayer.GetInstance().CurrentGender())
					continue;
				// GiftIndex keeps the template index i, so skipped gifts do not shift the index
				// that UseGift and GetGiftDescription receive.
				gifts.Add(new GiftBagController.GiftEntry() {
					GiftIndex = i,
					Name = ivtrItem.name,
					NameColor = global::App.Layout.ColorHelper.ToColor(ivtrItem.name_color),
					Count = this.StartRoutine().gifts[i].count,
					IconName = ivtrItem.boy_icon_name, // 目前物品名称是男icon.
				});
			}
			DanceGame.DialogManager.Instance().GetUI(typeof(UIItemBagRoot), OnUIOpenned);
		}

		public string GetGiftDescription(int giftIndex) {
			// 现阶段不考虑选择礼包的显示性别限制。      
			if(giftIndex < 0 || giftIndex >= this.StartRoutine().gifts.Length)
				return string.Empty;
			Metadata.GiftBagTemplate.Gift gift = this.StartRoutine().gifts[giftIndex];
			string des = gift.description + "\r\n";
			Metadata.ItemBagConfig ibc = Metadata.Config.Item<Metadata.ItemBagConfig>();
			Metadata.GiftBagString gbs = Metadata.Config.Item<Metadata.GiftBagString>();
			if(gift.is_binding)
				des += ibc.bind + "\r\n";
			des += gbs.deadline;
			// A deadline of zero shows the permanent text; any other value is formatted as a
			// duration.
			if(gift.deadline == 0) {
				des += ibc.forever + "\r\n";
			} else {
				des += global::App.Layout.TimeFormatter.FormatDuration(gift.deadline) + "\r\n";
			}
			return des;
		}

		private void SetTemplate(Metadata.GiftBagTemplate value) {
			this.template = value;
		}

		public Metadata.GiftBagTemplate StartRoutine() {
			return this.template;
		}

		void OnUIOpenned(UnityEngine.Component obj) {
			this.dialog.DoModal();
		}
	}
}
