/// <summary>
/// Serializable choice of two blend modes, with Screen as zero and thus the default.
/// </summary>
[System.Serializable]
public enum CEBloomScreenBlendMode
{
	Screen = 0,
	Add = 1,
}
