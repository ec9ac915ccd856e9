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
	public class KK : ShownGroupLayout
	{
		private static readonly KK instance = new KK();
		public static KK b() { return instance; }
	}

	/// <summary>Layout 4, the accumulated value.</summary>
	public class MM : ShownGroupLayout
	{
	}

	/// <summary>Layout 5, the scene award.</summary>
	public class NN : ShownGroupLayout
	{
		private static readonly NN instance = new NN();
		public static NN b() { return instance; }
	}

	/// <summary>Layout 6, the upgrade award.</summary>
	public class PP : ShownGroupLayout
	{
		private static readonly PP instance = new PP();
		public static PP b() { return instance; }
	}

	/// <summary>Layout 7, the ranking list.</summary>
	public class SS : ShownGroupLayout
	{
		private static readonly SS instance = new SS();
		public static SS b() { return instance; }
	}

	/// <summary>Layout 8, the divine tune.</summary>
	public class TT : ShownGroupLayout
	{
		private static readonly TT instance = new TT();
		public static TT b() { return instance; }
	}

	/// <summary>Layout 9, the serial recharge.</summary>
	public class UU : ShownGroupLayout
	{
	}
}
