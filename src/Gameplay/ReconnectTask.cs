using LANRAREL;
using LANRAREL.Common;
using LANRAREL.IO;

namespace Gameplay
{
	/// <summary>
	/// Opens the link again on the thread pool, to the host and port it already holds. The caller
	/// queues one task an attempt.
	/// </summary>
	internal class ReconnectTask : Runnable
	{
		private readonly Manager link;

		public ReconnectTask(Manager link, int attempt)
		{
			this.link = link;
		}

		public override void run()
		{
			Protocol.Client(link);
			PollIO.Init();
		}
	}
}
