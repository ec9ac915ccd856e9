using System.Collections.Generic;
using System.Threading;

namespace LANRAREL.Common
{
	/// <summary>
	/// One worker thread that runs the added tasks in the order they were added, so the protocols
	/// of a session are processed in arrival order. It starts on the first AddTask after a ShutDown.
	/// </summary>
	public static class ThreadPool
	{
		private static readonly Queue<Runnable> tasks = new Queue<Runnable>();
		private static Thread worker;

		public static void AddTask(Runnable task)
		{
			lock (tasks)
			{
				tasks.Enqueue(task);
				if (worker == null)
				{
					worker = new Thread(Run) { IsBackground = true, Name = "LANRAREL.ThreadPool" };
					worker.Start();
				}
				Monitor.Pulse(tasks);
			}
		}

		/// <summary>
		/// Drops the tasks not yet started; the one running finishes, then the worker ends.
		/// </summary>
		public static void ShutDown()
		{
			lock (tasks)
			{
				tasks.Clear();
				worker = null;
				Monitor.PulseAll(tasks);
			}
		}

		private static void Run()
		{
			Thread self = Thread.CurrentThread;
			while (true)
			{
				Runnable task;
				lock (tasks)
				{
					while (worker == self && tasks.Count == 0)
						Monitor.Wait(tasks);
					if (worker != self)
						return;
					task = tasks.Dequeue();
				}
				try
				{
					task.run();
				}
				catch (System.Exception e)
				{
					App.Layout.Logger.Print(e.ToString());
				}
			}
		}
	}
}
