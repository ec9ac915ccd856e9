/// <summary>
/// Which material colour tp_textureColorChange drives: none, the main colour, or _TintColor.
/// </summary>
public enum ShaderColorMode
{
	None,
	Diffuse,
	TintColor,
}
