using LANRAREL;
using LANRAREL.Common;
using LANRAREL.IO;

namespace Gameplay
{
	/// <summary>
	/// Opens the link again on the thread pool, to the host and port it already holds, up to
	/// tries times while no connect succeeds.
	/// </summary>
	internal class ReconnectTask : Runnable
	{
		private readonly Manager link;

		private readonly int tries;

		public ReconnectTask(Manager link, int tries)
		{
			this.link = link;
			this.tries = tries;
		}

		public override void run()
		{
			for (int i = 0; i < tries && !ActiveIO.ConnectSuccess; i++)
			{
				Protocol.Client(link);
				PollIO.Init();
			}
		}
	}
}
