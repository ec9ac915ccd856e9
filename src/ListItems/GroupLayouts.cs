namespace ListItems
{
	/// <summary>
	/// A layout whose group only needs showing: the award list and claim button of the detail
	/// panel do the rest.
	/// </summary>
	public abstract class ShownGroupLayout : GroupLayout
	{
		private UICtrlGroup group;

		public override void Bind(UICtrlGroup ctrlGroup)
		{
			group = ctrlGroup;
		}

		public override void Show()
		{
			group.Show(true);
		}
	}

	/// <summary>Layout 3, the invitation code.</summary>
	public class InvitationCodeLayout : ShownGroupLayout
	{
		private static readonly InvitationCodeLayout instance = new InvitationCodeLayout();
		public static InvitationCodeLayout GetInstance() { return instance; }
	}

	/// <summary>Layout 4, the accumulated value.</summary>
	public class AccumulatedValueLayout : ShownGroupLayout
	{
	}

	/// <summary>Layout 5, the scene award.</summary>
	public class SceneAwardLayout : ShownGroupLayout
	{
		private static readonly SceneAwardLayout instance = new SceneAwardLayout();
		public static SceneAwardLayout GetInstance() { return instance; }
	}

	/// <summary>Layout 6, the upgrade award.</summary>
	public class UpgradeAwardLayout : ShownGroupLayout
	{
		private static readonly UpgradeAwardLayout instance = new UpgradeAwardLayout();
		public static UpgradeAwardLayout GetInstance() { return instance; }
	}

	/// <summary>Layout 7, the ranking list.</summary>
	public class RankingListLayout : ShownGroupLayout
	{
		private static readonly RankingListLayout instance = new RankingListLayout();
		public static RankingListLayout GetInstance() { return instance; }
	}

	/// <summary>Layout 8, the divine tune.</summary>
	public class DivineTuneLayout : ShownGroupLayout
	{
		private static readonly DivineTuneLayout instance = new DivineTuneLayout();
		public static DivineTuneLayout GetInstance() { return instance; }
	}

	/// <summary>Layout 9, the serial recharge.</summary>
	public class SerialRechargeLayout : ShownGroupLayout
	{
	}
}
