/*
 * Holds one party award, chosen by gender and rebuilt from the template on each OnRefresh. A
 * DanceRewardNotify passes its retcode and item to the inherited OpenAward. ApplyRewardIndex posts
 * the reward hint to chat when one is set and marks the award Pending.
 */
namespace Activities
{

	using LANRAREL;
	using Metadata;
	using System.Collections.Generic;

public class HappyPartyActivity : ActivityAward {
	private AwardEntry award;
	public HappyPartyActivity() {}
	public override void OnRefresh() {
		HappPartyActivityTemplate i = Template as HappPartyActivityTemplate;
		award = new AwardEntry() {
			Config = global::Gameplay.LocalPlayer.GetInstance().CurrentGender() == Gender.Female ? i.happypartyFemaleItem : i.happypartyMaleItem
		};
	}
	public override List<AwardEntry> GetAwards() {
		List<AwardEntry> i = new List<AwardEntry>();
		i.Add(award);
		return i;
	}
	public override bool HandleCommand(Command i) {
		if (i is DanceRewardNotify) {
			OpenAward(((DanceRewardNotify) (i)).retcode, ((DanceRewardNotify) (i)).item);
			return true;
		}
		return false;
	}
	/// <summary>
	/// The index is not read, and unlike the compensation activity, no callback or event is raised
	/// here.
	/// </summary>
	protected override void ApplyRewardIndex(int i) {
		string m = Template.reward_hint;
		if ((!ExtendedString.IsNullOrEmpty(m))) {
			m = AwardEntry.ReplacePlaceholders(m, Template.name, AwardEntry.GetTitle(award.Config));
			global::ActivityControllers.ChatMessenger.AddSystemMessage(m);
		}
		award.State = AwardEntry.AwardState.Pending;
	}
}

}
