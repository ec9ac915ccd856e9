/// <summary>
/// Serializable choice of two modes; Basic is zero and thus the default.
/// </summary>
[System.Serializable]
public enum CETweakMode34
{
	Basic = 0,
	Complex = 1,
}
