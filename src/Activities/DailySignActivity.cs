/*
 * Tracks a sign-in calendar of maxSignDays days plus rewards unlocked by the total number of
 * signed days. OnRefresh must run first, because it fills the day list and builds reward slots
 * sorted by sign_combo. Status notifies decode server bitmasks into day and slot states. Sign,
 * resign and claim replies post messages and trigger refreshes. selectedIndex and signedCount are
 * the shared state that the queries read.
 */
namespace Activities
{

	using global::ActivityControllers;
	using global::ListItems;
	using global::Gameplay;
	using LANRAREL;
	using LANRAREL.Rpcdata;
	using LANRAREL.IO;
	using Metadata;
	using System;
	using global::System.Collections.Generic;

public class DailySignActivity : ActivityAward {
	/// <sumary>
	/// 当前选中的签到索引
	/// </sumary>
	private int selectedIndex;
	/// <sumary>
	/// 全部签到中补签+正常签到的次数
	/// </sumary>
	private int signedCount;
	/// <sumary>
	/// 选中签到发生改变
	/// </sumary>
	public ActivityAward.StateChangedHandler SignChanged;
	/// <sumary>
	/// 存储签到累计签到奖励
	/// </sumary>
	private List<DailySignActivity.DailySignRewardSlot> rewardSlots = new List<DailySignActivity.DailySignRewardSlot>();
	/// <sumary>
	/// 每一天签到的标记列表
	/// </sumary>
	private List<DailySignActivity.DailySignDay> signDays = new List<DailySignActivity.DailySignDay>();
	/// <sumary>
	/// 服务器最多签到天数
	/// </sumary>
	private int maxSignDays = 30;
	public DailySignActivity() {}
	public override bool HandleCommand(Command o) {
		if (o is SignUp_Re) {
			OnSignUp(((SignUp_Re) (o)));
			return true;
		}
		if (o is SignUpDelay_Re) {
			OnResign(((SignUpDelay_Re) (o)));
			return true;
		}
		if (o is SignUpObtainReward_Re) {
			OnObtainReward(((SignUpObtainReward_Re) (o)));
			return true;
		}
		if (o is SignUpStatusNotify) {
			this.OnStatusNotify(((SignUpStatusNotify) (o)));
			return true;
		}
		// Only commands that match none of the branches above reach this re-evaluation.
		this.UpdateEnabled();
		return false;
	}
	/// <summary>
	/// Stays enabled while any reward slot is not yet claimed (Pending). Once every slot is
	/// claimed, it disables only when every day is signed.
	/// </summary>
	private void UpdateEnabled() {
		foreach (DailySignActivity.DailySignRewardSlot o in rewardSlots) {
			if (o.RewardItem.State != AwardEntry.AwardState.Pending) {
				SetEnabled(true);
				return;
			}
		}
		if (GetSignedCount() == GetSignDays().Count) {
			SetEnabled(false);
		} else {
			SetEnabled(true);
		}
	}
	private void OnStatusNotify(SignUpStatusNotify o) {
		int p = 1;
		// day is 1-based, so day 1 selects index 0; day 0 gives -1, which the selection update
		// below ignores.
		int q = o.status.day - 1;
		int r = 0;
		// Indexes signDays directly, so OnRefresh must already have added at least maxSignDays
		// entries. Bit s of signup_status marks day s: 5 (binary 101) signs days 0 and 2, giving r
		// = 2.
		for (int s = 0; s < maxSignDays; s++) {
			bool w = GetSignDays()[s].IsSigned;
			GetSignDays()[s].IsSigned = (((o.status.signup_status & p) == 0)) == false;
			if (GetSignDays()[s].IsSigned != w) {
				GetSignDays()[s].Refresh();
			}
			p <<= 1;
			if (GetSignDays()[s].IsSigned) {
				r++;
			}
		}
		foreach (DailySignActivity.DailySignRewardSlot x in rewardSlots) {
			// Subtraction binds tighter than the shift, so combo 2 tests bit 1 (value 2) of
			// reward_status.
			p = 1 << x.AccumulateAward.sign_combo - 1;
			AwardEntry.AwardState ar = x.RewardItem.State;
			// A slot becomes claimable once the signed total reaches its combo, and a set reward
			// bit overrides that as claimed. With r = 2, combo 2 is Completed unless bit 1 is set.
			if (x.AccumulateAward.sign_combo <= r) {
				x.RewardItem.State = AwardEntry.AwardState.Completed;
			} else {
				x.RewardItem.State = AwardEntry.AwardState.None;
			}
			if ((o.status.reward_status & p) != 0) {
				x.RewardItem.State = AwardEntry.AwardState.Pending;
			}
			if (x.RewardItem.State != ar) {
				x.Refresh();
			}
		}
		// Both the previously and the newly selected day are refreshed, each only when its index
		// is in range.
		if (q != selectedIndex && q >= 0) {
			if (selectedIndex >= 0 && selectedIndex < GetSignDays().Count) {
				GetSignDays()[selectedIndex].Refresh();
			}
			if (q >= 0 && q < GetSignDays().Count) {
				GetSignDays()[q].Refresh();
			}
			selectedIndex = q;
			if (SignChanged != null) {
				SignChanged();
			}
		}
		// Every slot is refreshed when the signed total changes, since that total drives each
		// slot's state.
		if (r != signedCount) {
			foreach (DailySignActivity.DailySignRewardSlot @as in rewardSlots) {
				@as.Refresh();
			}
			signedCount = r;
		}
		if (Callback != null) {
			Callback();
		}
		ActivityManager.GetInstance().RaiseActivityIdChanged(Template.id);
		ActivityManager.GetInstance().RaiseAwardStatusChanged();
	}
	private void OnObtainReward(SignUpObtainReward_Re o) {
		string p = Template.reward_hint;
		if (o.retcode == 0) {
			DailySignActivity.DailySignRewardSlot q = null;
			// The reply's day_number picks the slot with that sign_combo. With no match, the
			// method returns without any message or event.
			foreach (DailySignActivity.DailySignRewardSlot r in rewardSlots) {
				if (r.AccumulateAward.sign_combo == o.day_number) {
					q = r;
					break;
				}
			}
			if (q == null) {
				return;
			}
			p = q.AccumulateAward.reward_hint;
			int w = AwardEntry.GetItemCount(q.AccumulateAward.award);
			string x = AwardEntry.GetTitle(q.AccumulateAward.award);
			if (w > 1) {
				// An item titled T with count 3 becomes [T]X3.
				x = "[" + x + "]" + "X" + w;
			}
			p = AwardEntry.ReplacePlaceholders(p, Template.name, x);
			q.Refresh();
		} else {
			p = global::ActivityControllers.ErrorMessages.Instance().GetErrorMessage(o.retcode);
		}
		global::ActivityControllers.ChatMessenger.AddSystemMessage(p);
		global::ListItems.SysMessageController.Popup(p);
		ActivityManager.GetInstance().RaiseAwardStatusChanged();
	}
	private void OnSignUp(SignUp_Re o) {
		string p = Template.reward_hint;
		if (o.retcode == 0) {
			// The hint names the item given for this sign-in; on failure, the retcode's error text
			// is shown instead.
			string q = global::Metadata.Template.GetValue(o.reward_itemid).name;
			p = AwardEntry.ReplacePlaceholders(p, Template.name, q);
			if (SignChanged != null) {
				SignChanged();
			}
			if (selectedIndex >= 0 && selectedIndex < GetSignDays().Count) {
				GetSignDays()[selectedIndex].Refresh();
			}
		} else {
			p = global::ActivityControllers.ErrorMessages.Instance().GetErrorMessage(o.retcode);
		}
		global::ListItems.SysMessageController.Popup(p);
		global::ActivityControllers.ChatMessenger.AddSystemMessage(p);
		ActivityManager.GetInstance().RaiseAwardStatusChanged();
	}
	/// <summary>
	/// Reports Completed while any slot is claimable or the selected day is still unsigned;
	/// otherwise reports None.
	/// </summary>
	public override AwardEntry.AwardState GetState() {
		foreach (DailySignActivity.DailySignRewardSlot o in GetRewardSlots()) {
			if (o.RewardItem.State == AwardEntry.AwardState.Completed) {
				return AwardEntry.AwardState.Completed;
			}
		}
		if (IsActive()) {
			return AwardEntry.AwardState.Completed;
		}
		return AwardEntry.AwardState.None;
	}
	private void OnResign(SignUpDelay_Re o) {
		string p = string.Empty;
		if (o.retcode == 0) {
			p = GetSignTemplate().resign_hint;
			p = AwardEntry.ReplacePlaceholders(p, Template.name, string.Empty);
			// %resigncount% is filled with the reply's number after the common placeholders are
			// replaced.
			p = p.Replace("%resigncount%", o.number.ToString());
			// Refreshes days 0 through the clamped selection, inclusive.
			for (int q = 0; q <= GetClampedIndex(); q++) {
				GetSignDays()[q].Refresh();
			}
			if (SignChanged != null) {
				SignChanged();
			}
			foreach (DailySignActivity.DailySignRewardSlot r in rewardSlots) {
				r.Refresh();
			}
			ActivityManager.GetInstance().RaiseAwardStatusChanged();
		} else {
			p = global::ActivityControllers.ErrorMessages.Instance().GetErrorMessage(o.retcode);
		}
		global::ActivityControllers.ChatMessenger.AddSystemMessage(p);
		global::ListItems.SysMessageController.Popup(p);
	}
	public bool IsActive() {
		return selectedIndex < GetSignDays().Count && selectedIndex >= 0 && GetSignDays()[selectedIndex].IsSigned == false;
	}
	/// <summary>
	/// Counts unsigned days before the selected one. With selectedIndex 9 and signedCount 7 that
	/// includes the signed selected day, p becomes 6 and the result is 3.
	/// </summary>
	public int InfoId() {
		int o = selectedIndex;
		int p = signedCount;
		if (selectedIndex < GetSignDays().Count && selectedIndex >= 0 && GetSignDays()[selectedIndex].IsSigned) {
			p--;
		}
		// 可以补签天数
		if (o > GetSignDays().Count) {
			o = GetSignDays().Count;
		}
		return o - p;
	}
	public override void OnRefresh() {
		base.OnRefresh();
		for (int o = 0; o < maxSignDays; o++) {
			signDays.Add(new DailySignActivity.DailySignDay() { Day = o });
		}
		global::Metadata.DailySignActivityTemplate p = Template as global::Metadata.DailySignActivityTemplate;
		if (p != null) {
			// A binary search finds the insertion point that keeps slots ascending by sign_combo,
			// placing equal combos after existing ones. Inserting 5 into [3, 7] ends with s = 1,
			// giving [3, 5, 7].
			for (int q = 0; q < p.accumulate_sign_awards.Length; q++) {
				global::Metadata.DailySignAccumulateAward r = p.accumulate_sign_awards[q];
				int s = 0;
				int w = rewardSlots.Count - 1;
				int x = 0;
				while (s <= w) {
					x = (s + w) / 2;
					if (rewardSlots[x].AccumulateAward.sign_combo > r.sign_combo) {
						w = x - 1;
					} else {
						s = x + 1;
					}
				}
				rewardSlots.Insert(s, new DailySignActivity.DailySignRewardSlot() {
					RewardItem = AwardEntry.Create(r.award),
					AccumulateAward = r
				});
			}
		}
		this.UpdateEnabled();
	}
	public List<DailySignActivity.DailySignRewardSlot> GetRewardSlots() {
		return rewardSlots;
	}
	public List<DailySignActivity.DailySignDay> GetSignDays() {
		return signDays;
	}
	public int GetCurrentSignIndex() {
		return selectedIndex;
	}
	public int GetSignedCount() {
		return signedCount;
	}
	/// <summary>
	/// Clamps the selection into the day list; with an empty list, a non-negative selection yields
	/// -1.
	/// </summary>
	public int GetClampedIndex() {
		if (selectedIndex < 0) {
			return 0;
		}
		if (selectedIndex >= signDays.Count) {
			return signDays.Count - 1;
		}
		return selectedIndex;
	}
	private global::Metadata.DailySignActivityTemplate GetSignTemplate() {
		return Template as global::Metadata.DailySignActivityTemplate;
	}
	/// <summary>
	/// Pairs an accumulated-sign reward config with the AwardEntry whose State OnStatusNotify sets.
	/// </summary>
	public class DailySignRewardSlot : global::DanceGame.ListItemData {
		public global::Metadata.DailySignAccumulateAward AccumulateAward;
		public AwardEntry RewardItem;
		public DailySignRewardSlot() {}
	}
	/// <summary>
	/// Day is the 0-based position set by OnRefresh; IsSigned comes from bit Day of signup_status.
	/// </summary>
	public class DailySignDay : global::DanceGame.ListItemData {
		public int Day;
		public bool IsSigned;
		public DailySignDay() {}
	}
}

}
