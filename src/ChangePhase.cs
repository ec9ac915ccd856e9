/// <summary>
/// Phases of tp_textureColorChange: holding the original colours (aFORb), blending to the target
/// (a_b), holding the target (bFORa), blending back (b_a).
/// </summary>
public enum ChangePhase
{
	aFORb,
	a_b,
	bFORa,
	b_a,
}
