/// <summary>
/// Serializable three-way setting; Auto is zero, so an unset field holds Auto.
/// </summary>
[System.Serializable]
public enum CEHDRBloomMode
{
	Auto = 0,
	On = 1,
	Off = 2,
}
