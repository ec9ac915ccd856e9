/*
 * Dance processor whose lifecycle hooks do nothing beyond a start log. On each command, while not
 * finished, it draws a random length-5 key sequence from the Random key table using the star
 * player's seeded random and logs its values.
 */
using App.Layout;

namespace DanceGame
{
	internal class AuDanceProcessor : DanceProcessorBase
	{
		private int[] sequence;

		public AuDanceProcessor()
		{
		}

		public override void Begin()
		{
		}

		public override void Finish()
		{
		}

		protected override void OnStart()
		{
			DebugLog.Log("AuDanceProcessor:_DoStart", new object[0]);
		}

		protected override void HandleCommand(DanceStatus status)
		{
			bool finished = base.IsFinishedState();
			if (!finished)
			{
				int length = 5;
				SeededRandom random = StarPlayer.Instance().Aeration();
				KeyDataBase dataBase = KeyDataBase.Instance;
				KeyTableType tableType = KeyTableType.Random;
				int index = dataBase.GetRandomKeyIndex(random, tableType, length);
				KeySequence keySequence = dataBase.GetKey(tableType, index);
				DebugLog.Log(ExtendedString.Join<int>(" ", keySequence.Values), new object[0]);
			}
		}

		protected override void OnStop()
		{
		}

		/// <summary>
		/// Stores a copy, so later changes to the caller's array do not reach this processor.
		/// </summary>
		public void SetSequence(int[] sequence, int first, int second, int third, int fourth, bool option)
		{
			this.sequence = new int[sequence.Length];
			global::System.Array.Copy(sequence, this.sequence, sequence.Length);
		}

		public override bool IsRunning()
		{
			return true;
		}

		/// <summary>
		/// Returns null when the shared processor instance is of another type.
		/// </summary>
		public static AuDanceProcessor PrepareDancers()
		{
			return DanceProcessorBase.GetInstance() as AuDanceProcessor;
		}
	}
}
