/// <summary>
/// Events a layout window raises to its handlers.
/// </summary>
public enum WindowEvent
{
	Release,
}
