namespace Metadata
{
	/// <summary>
	/// A dance mode: the low 16 bits hold the mode number (10 star, 101 bubble, 162 four-key), and the bits above are flags: 0x10000 team, 0x20000 lovers, 0x40000 touch, 0x80000 question (see GameModeRules). The random modes have mode number 11. The data stores member names; the server and the track files use the numbers.
	/// </summary>
	public enum GameMode
	{
		StarNormal = 10,
		StarTouch = StarNormal | 0x40000,
		StarLovers = StarNormal | 0x20000,
		StarTeam = StarNormal | 0x10000,
		StarTouchLovers = StarTouch | 0x20000,
		StarQuestion = StarLovers | 0x80000,
		StarTouchQuestion = StarTouchLovers | 0x80000,
		StarBubble = 101,
		StarBubbleLovers = StarBubble | 0x20000,
		StarBubbleTeam = StarBubble | 0x10000,
		StarBubbleQuestion = StarBubbleLovers | 0x80000,
		StarNormalRandom = 11,
		StarNormalRandomLover = StarNormalRandom | 0x20000,
		StarNormalRandomQuestion = StarNormalRandomLover | 0x80000,
		VOSNormal4Key = 162,
	}
}
