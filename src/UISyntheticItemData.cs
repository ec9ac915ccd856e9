using ListItems;

/// <summary>
/// The data of a recipe row, as the recipe rows name it: the recipe's picture binder, loading the
/// first product's icon while the row is near the view.
/// </summary>
internal class UISyntheticItemData : SyntheticItemPictureBinder
{
	public UISyntheticItemData(Metadata.ItemSyntheticFormulaTemplate synthesisInfo) : base(synthesisInfo)
	{
	}

	public Metadata.ItemSyntheticFormulaTemplate synthesisInfo { get { return SourceTemplate; } }

	public ItemDisplay itemIcon { get { return Picture; } }

	public void OnEnterPreloadRange()
	{
		RefreshPicture();
	}

	public void OnExitPreloadRange()
	{
		ReleasePicture();
	}
}
