/// <summary>
/// One flag an axis, as set on a linker in the editor: which of x, y and z follow.
/// </summary>
[System.Serializable]
public struct XYZBool
{
	public bool x;
	public bool y;
	public bool z;
}
