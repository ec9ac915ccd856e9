/*
 * Keeps the local player's invitation code, reward and mask in step with invitation replies and
 * notifies, dispatching on the numeric command type. Every command triggers Callback, handled or
 * not. The result tells whether one of the three listed types matched.
 */
namespace Activities
{

	using global::ActivityControllers;
	using global::ListItems;
	using global::Gameplay;
	using LANRAREL;

public class InvitationActivity : ActivityAward {
	public InvitationActivity() {}
	public override bool HandleCommand(Command i) {
		global::UnityEngine.Debug.Log((i.GetType().Name));
		bool m = false;
		// Each case casts to the reply type it expects; a command of another type carrying that
		// number would throw InvalidCastException.
		switch (i.getCommandType()) {
		case 3702:
			LocalPlayer.GetInstance().SetInvitationCode(((RecommendGetInvationCode_Re) (i)).code.getUTF8String());
			// When InvitationCode is non-empty, bit 0 is ORed into the value from InvitationMask
			// and passed on.
			if (!string.IsNullOrEmpty(LocalPlayer.GetInstance().InvitationCode())) {
				LocalPlayer o = LocalPlayer.GetInstance();
				o.SetInvitationMask(((sbyte) ((o.InvitationMask() | 1))));
			}
			m = true;
			break;
		case 3706:
			// The full data reply and the data notify both overwrite code, bound-cash reward and
			// mask together.
			LocalPlayer.GetInstance().SetInvitationCode(((RecommendGetInvationData_Re) (i)).recommend_data.invationcode.getUTF8String());
			LocalPlayer.GetInstance().SetInvitationReward(((RecommendGetInvationData_Re) (i)).recommend_data.reward_bind_cash);
			LocalPlayer.GetInstance().SetInvitationMask(((RecommendGetInvationData_Re) (i)).recommend_data.mask);
			m = true;
			break;
		case 3707:
			LocalPlayer.GetInstance().SetInvitationCode(((RecommendInvationDataNotify) (i)).recommend_data.invationcode.getUTF8String());
			LocalPlayer.GetInstance().SetInvitationReward(((RecommendInvationDataNotify) (i)).recommend_data.reward_bind_cash);
			LocalPlayer.GetInstance().SetInvitationMask(((RecommendInvationDataNotify) (i)).recommend_data.mask);
			m = true;
			break;
		}
		if (Callback != null) {
			Callback();
		}
		return m;
	}
	public override void OnRefresh() {
		base.OnRefresh();
	}
	/// <summary>
	/// Returns the template as an InvitationActivityTemplate, or null when it is another type.
	/// </summary>
	public global::Metadata.InvitationActivityTemplate IsInTimeWindow() {
		return Template as global::Metadata.InvitationActivityTemplate;
	}
}

}
