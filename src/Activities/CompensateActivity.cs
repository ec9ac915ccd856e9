/*
 * Models a compensation activity with a single award that depends on the player's gender.
 * OnRefresh builds the award from the template. A detail notify for this activity sets whether the
 * award is claimed. The claim reply goes to the inherited OpenAward. ApplyRewardIndex posts the
 * reward hint, marks the award Pending and raises the change events.
 */
namespace Activities
{

	using LANRAREL.Rpcdata;
	using LANRAREL.IO;
	using LANRAREL;
	using System.Collections.Generic;

public class CompensateActivity : ActivityAward {
	private AwardEntry award;
	private int activityInfoId;
	public CompensateActivity() {}
	/// <summary>
	/// Builds a fresh one-item list on each call, holding whatever award the latest OnRefresh
	/// built.
	/// </summary>
	public override List<AwardEntry> GetAwards() {
		List<AwardEntry> i = new List<AwardEntry>();
		i.Add(award);
		return i;
	}
	protected override void ApplyInfo(ActivityInfo i) {
		activityInfoId = i.id;
	}
	public override void OnRefresh() {
		// Replaces the award on every call, so a State set earlier by a detail notify is not
		// carried over.
		global::Metadata.CompensateActivityTemplate i = Template as global::Metadata.CompensateActivityTemplate;
		global::Metadata.ActivityAwardConfig m = i.compensateMaleItem;
		if (global::Gameplay.LocalPlayer.GetInstance().CurrentGender() == global::Metadata.Gender.Female) {
			m = i.compensateFemaleItem;
		}
		award = new AwardEntry() {
			Config = m
		};
	}
	public override bool HandleCommand(Command i) {
		if (i is ActivityMaintainCompensationDetailNotify) {
			OnDetailNotify(((ActivityMaintainCompensationDetailNotify) (i)));
			return true;
		}
		if (i is ActivityMaintainCompensationObtainReward_Re) {
			OpenAward(((ActivityMaintainCompensationObtainReward_Re) (i)).retcode, ((ActivityMaintainCompensationObtainReward_Re) (i)).type);
			return true;
		}
		return false;
	}
	private void OnDetailNotify(ActivityMaintainCompensationDetailNotify i) {
		// Notifies for any other activity are ignored, and no callback or event fires for them.
		if (i.detail.activity_id == Template.id) {
			// Bit 0 of obtain_reward_mask set means the reward is already claimed (Pending); clear
			// means still claimable (Completed).
			if ((i.detail.obtain_reward_mask & 1) > 0) {
				award.State = AwardEntry.AwardState.Pending;
			} else {
				award.State = AwardEntry.AwardState.Completed;
			}
			if (Callback != null) {
				Callback();
			}
			ActivityManager.GetInstance().RaiseAwardStatusChanged();
		}
	}
	/// <summary>
	/// The index argument is not read; the one award is marked claimed whatever its value.
	/// </summary>
	protected override void ApplyRewardIndex(int i) {
		string m = Template.reward_hint;
		if ((!ExtendedString.IsNullOrEmpty(m))) {
			m = AwardEntry.ReplacePlaceholders(m, Template.name, AwardEntry.GetTitle(award.Config));
			global::ActivityControllers.ChatMessenger.AddSystemMessage(m);
		}
		award.State = AwardEntry.AwardState.Pending;
		if (Callback != null) {
			Callback();
		}
		ActivityManager.GetInstance().RaiseActivityIdChanged(Template.id);
		ActivityManager.GetInstance().RaiseAwardStatusChanged();
	}
}

}
