/*
 * Runs from Empty (-2) to PerfectLate (10); each plain name aliases a Late value, so Perfect
 * equals PerfectLate.
 */
namespace DanceGame
{
	public enum JudgeGrade
	{
		Empty = -2,
		None = -1,
		Miss = 0,
		BadEarly,
		BadLate,
		GoodEarly,
		GoodLate,
		NiceEarly,
		NiceLate,
		CoolEarly,
		CoolLate,
		PerfectEarly,
		PerfectLate,
		Bad = BadLate,
		Good = GoodLate,
		Fair = NiceLate,
		Nice = NiceLate,
		Great = CoolLate,
		Cool = CoolLate,
		Perfect = PerfectLate
	}
}
