/*
 * Plain list row data holding one player's judgement counts, score, accuracy, grade level and
 * identity for a score table.
 */
using DanceGame;
namespace ListItems
{
	internal class ScoreItemData : ListItemData
	{
		public int PerfectCount;
		public int CoolCount;
		public int GoodCount;
		public int MissCount;
		public int Score;
		public float Accuracy;
		public byte EvaluateLevel;
		public long RoleId;
		public int Combo;
		public bool IsSelf;
		public string PlayerName;
	}
}
