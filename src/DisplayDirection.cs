/// <summary>
/// The direction an item display is rendered facing.
/// </summary>
public enum DisplayDirection
{
	Default,
}
