using ListItems;

/// <summary>
/// The data of a recipe material row, as the material rows name it: the material's picture
/// binder, loading the icon while the row is near the view.
/// </summary>
internal class UIStuffItemData : StuffItemPictureBinder
{
	public UIStuffItemData(Metadata.StuffItemInfo meterial) : base(meterial)
	{
	}

	public Metadata.StuffItemInfo meterial { get { return SourceInfo; } }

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
