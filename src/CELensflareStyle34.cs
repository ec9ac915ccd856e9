/// <summary>
/// Serializable choice of three styles, with fixed values from zero to two.
/// </summary>
[System.Serializable]
public enum CELensflareStyle34
{
	Ghosting = 0,
	Anamorphic = 1,
	Combined = 2,
}
