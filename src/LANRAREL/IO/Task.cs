/*
 * Wraps one received protocol for processing on the shared thread pool. Dispatch builds a Task
 * stamped with the current WatchDog time and queues it. run records the wait into time_wait, calls
 * the protocol's Process, and closes the session through the manager if processing throws
 * ProtocolException.
 */
using App.Layout;

namespace LANRAREL.IO
{
	/**
	 * 任务
	 * @version 1.0
	 */
	public sealed class Task : LANRAREL.Common.Runnable
	{
		private Manager manager;
		private Session session;
		private Protocol protocol;
		private long time_start;

		private Task(Manager _manager, Session _session, Protocol _protocol)
		{
			manager = _manager;
			session = _session;
			protocol = _protocol;
			time_start = LANRAREL.Common.WatchDog.GetTime();
		}

		public override void run()
		{
			try 
			{
				protocol.time_wait = LANRAREL.Common.WatchDog.GetTime() - time_start; 
				protocol.Process(manager, session);
				if (Session.need_wakeup)
					Session.need_wakeup = false;
			}
			catch (ProtocolException e) 
			{
				Logger.Print(e.StackTrace);
				Logger.Print(e.Message);
				manager.Close(session); //异常关闭
			}
		}

		internal static void Dispatch(Manager manager, Session session, Protocol protocol) 
		{
			Task task = new Task(manager, session, protocol);
			LANRAREL.Common.ThreadPool.AddTask(task);
		}
	}
}
