/// <summary>
/// Judgement grades in declared order, Perfect (0) through Miss (5).
/// </summary>
public enum JudgeType
{
	Perfect,
	Cool,
	Nice,
	Good,
	Bad,
	Miss
}
