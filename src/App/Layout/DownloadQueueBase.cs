using System.Collections.Generic;

namespace App.Layout
{
	/// <summary>
	/// A queue that runs the downloads handed to it.
	/// </summary>
	public interface DownloadQueueBase
	{
		void Enqueue(WebItem item, QueuePriority priority);

		List<WebItem> GetAllItems();
	}
}
