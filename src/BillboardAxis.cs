/// <summary>
/// The axis a billboard keeps while it turns to the camera.
/// </summary>
public enum BillboardAxis
{
	Up,
	Right,
}
