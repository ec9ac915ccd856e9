/*
 * Handles the gift-card use reply. A nonzero retcode pops up the matching system message. On
 * success, it names the obtained item, posts the reward hint to chat and calls Callback.
 */
namespace Activities
{
	using LANRAREL;
	using LANRAREL.IO;
	using ActivityControllers;
	using ListItems;
	using Metadata;

/// <sumary>
/// 礼品卡活动
/// </sumary>
public class GiftCardActivity : ActivityAward {
	public GiftCardActivity() {}
	public override bool HandleProtocol(Protocol i) {
		if (i is UseGiftCard_Re) {
			OnUseGiftCard(((UseGiftCard_Re) (i)));
			return true;
		}
		return false;
	}
	private void OnUseGiftCard(UseGiftCard_Re i) {
		if (i.retcode != 0) {
			global::ListItems.SysMessageController.PopupById(i.retcode);
		} else {
			global::Metadata.Template m = global::Metadata.Template.GetValue(i.obtain_items.key);
			string n = string.Empty;
			if (m != null) {
				n = m.name;
				// A count of 1 shows the bare name; a count of 3 gives the name followed by X3.
				if (i.obtain_items.value > 1) {
					n = n + "X" + i.obtain_items.value;
				}
			}
			// With no template found, the name stays empty and no chat message is posted, though
			// Callback still runs.
			if ((!ExtendedString.IsNullOrEmpty(n))) {
				string o = AwardEntry.ReplacePlaceholders(Template.reward_hint, Template.name, n);
				global::ActivityControllers.ChatMessenger.AddSystemMessage(o);
			}
			if (Callback != null) {
				Callback();
			}
		}
	}
}

}
