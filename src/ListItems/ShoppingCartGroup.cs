namespace ListItems
{
	/// <summary>
	/// The mystery shop layout: its group is shown again whenever the cart changes.
	/// </summary>
	public class ShoppingCartGroup : ShownGroupLayout
	{
		private static readonly ShoppingCartGroup instance = new ShoppingCartGroup();

		public static ShoppingCartGroup GetInstance()
		{
			return instance;
		}

		public void RefreshStore()
		{
			Show();
		}
	}
}
