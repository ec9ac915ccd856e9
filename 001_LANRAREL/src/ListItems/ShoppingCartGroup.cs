namespace ListItems
{
	/// <summary>
	/// The mystery shop layout: its group is shown again whenever the cart changes.
	/// </summary>
	public class ShoppingCartGroup : GroupLayout
	{
		private static readonly ShoppingCartGroup instance = new ShoppingCartGroup();
		private UICtrlGroup group;

		public static ShoppingCartGroup d()
		{
			return instance;
		}

		public override void Bind(UICtrlGroup ctrlGroup)
		{
			group = ctrlGroup;
		}

		public override void Show()
		{
			group.Show(true);
		}

		public void RefreshStore()
		{
			Show();
		}
	}
}
