/*
 * Holds one task's id, its TaskState2 status and four counters, which start at zero because the
 * constructor sets only id and status. GetStatus, the State property, UpdateStatus and SetStatus
 * all read or write the same status field. Within TaskManager only the two repeat counters are
 * used, for repeat caps and server progress.
 */
namespace Gameplay
{
	public class TaskEntry
	{
		private int taskId;
		private TaskState2 status;
		private int dailyCount;
		private int weeklyCount;
		private int repeatCount1;
		private int repeatCount2;

		public TaskEntry(int num, TaskState2 taskStatus)
		{
			taskId	= num;
			status	=	taskStatus;
		}
		
		// 修改任务状态
		public void UpdateStatus(TaskState2 taskStatus)
		{
			status	=	taskStatus;
		}
		
		/*
		 * Attribute
		 */
		public int GetTaskId()
		{
			return taskId;
		}
 
		public TaskState2 GetStatus()
		{
			return status;
		}
		
		public TaskState2 State
		{
			get { return status; }
		}

		public void SetStatus(TaskState2 value)
		{
			status	= value;
		}
		
		public int GetDailyCount()
		{
			return dailyCount;
		}
		
		public void SetDailyCount(int value)
		{
			dailyCount	= value;
		}
		
		public int GetWeeklyCount()
		{
			return weeklyCount;
		}
		
		public void SetWeeklyCount(int value)
		{
			weeklyCount	= value;
		}
		
		public int GetRepeatCount1()
		{
			return repeatCount1;
		}
		
		public void SetRepeatCount1(int value)
		{
			repeatCount1	= value;
		}
		
		public int GetRepeatCount2()
		{
			return repeatCount2;
		}
		
		public void SetRepeatCount2(int value)
		{
			repeatCount2	= value;
		}
	}
}
