/// <summary>
/// Plain float pair, as VECTOR3 is a triple. Readers fill it through the constructor.
/// </summary>
[System.Serializable]
public struct VECTOR2
{
	public float x;
	public float y;

	public VECTOR2(float x, float y)
	{
		this.x = x;
		this.y = y;
	}
}
