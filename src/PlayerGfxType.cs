/// <summary>
/// Player effect kinds numbered from 0; Count, worth 10, equals the members before it.
/// </summary>
public enum PlayerGfxType
{
	Cookie,
	CookieLover,
	LightShowTime,
	LightShowTimeLover,
	AllCombo,
	DanceEndNO1,
	DanceEndVoteWinner,
	PlayerLevelUp,
	PlayerSelected,
	Shop,
	Count
}
