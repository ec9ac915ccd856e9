/*
 * Keeps the local player's tasks in a lazily created singleton. activeTasks holds the tasks
 * offered locally or reported by the server, and completedTasks holds per-task repeat counts used
 * for prerequisites and repeat caps. CanShowTask and CanAcceptTask test a TaskTemplate's show and
 * accept conditions against the player, the server clock and completedTasks. RefreshTasks uses
 * them to add and drop active tasks, and MarkAcceptableTasks uses them to promote tasks. Server
 * replies wired in RegisterHandlers update the lists through AddActiveTask, SetTaskStatus and
 * AbandonTask, and five listener delegates report each kind of change.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Metadata;

namespace Gameplay
{
	// 任务管理器
	internal class TaskManager
	{
		/// <summary>
		/// Cached role creation time as a fixed-width yyyyMMddHHmmss digit string. Both condition
		/// checks build it on first need, and Reset clears it so the next check rebuilds it.
		/// </summary>
		private	string roleCreateTime;

		// 任务内容改变
		private System.Action	changed;
		// 任务状态改变
		private System.Action	statusChanged;
		// 新增任务
		private System.Action<int>	taskAdded;
		// 删除任务
		private System.Action<int>	taskRemoved;
		// 状态改变
		private System.Action<int>	taskStatusChanged;

		// 临时任务集
		private	Dictionary<int, TaskEntry>	activeTasks = new Dictionary<int, TaskEntry>();
		// 已完成任务集
		private	Dictionary<int, TaskEntry>	completedTasks = new Dictionary<int, TaskEntry>();
		
		// 消息系统
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void AddChangedListener(System.Action listener)
		{
			// The Synchronized option makes each add and remove lock on this instance, so
			// concurrent subscribes and unsubscribes on the same delegate field cannot overwrite
			// each other.
			changed += listener;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void RemoveChangedListener(System.Action listener)
		{
			changed -= listener;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void AddStatusChangedListener(System.Action listener)
		{
			statusChanged += listener;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void RemoveStatusChangedListener(System.Action listener)
		{
			statusChanged -= listener;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void AddTaskAddedListener(System.Action<int> listener)
		{
			taskAdded += listener;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void RemoveTaskAddedListener(System.Action<int> listener)
		{
			taskAdded -= listener;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void AddTaskRemovedListener(System.Action<int> listener)
		{
			taskRemoved += listener;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void RemoveTaskRemovedListener(System.Action<int> listener)
		{
			taskRemoved -= listener;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void AddTaskStatusListener(System.Action<int> listener)
		{
			taskStatusChanged += listener;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void RemoveTaskStatusListener(System.Action<int> listener)
		{
			taskStatusChanged -= listener;
		}
		
		public void StoreTaskRecord(int taskId, LANRAREL.Rpcdata.TaskLog args)
		{
		}

		/*
		 * Function
		 */
		// 任务管理器单体实例
		protected static TaskManager instance = null;
		/// <summary>
		/// Creates the instance on the first call. Reset empties that same object rather than
		/// replacing it, so references held elsewhere stay valid.
		/// </summary>
		public static TaskManager GetInstance() 
		{
			if (instance == null) 
			{
				instance = new TaskManager();
			}
			return instance;
		}

		public static TaskManager Instance
		{
			get { return GetInstance(); }
		}

		// 清空任务
		public void Reset()
		{
			// Clears both task lists and the cached creation time. Listeners stay subscribed and
			// are not notified.
			activeTasks.Clear();
			completedTasks.Clear();
			roleCreateTime = null;
		}

		// 判定是否可以显示
		public bool CanShowTask(int taskId)
		{
			var	player	= LocalPlayer.GetInstance();
			
			// A missing template is logged and treated as hidden. Only NormalTask templates can
			// show, and one with no showCond shows without any further checks.
			TaskTemplate taskTemp = Template.GetValue(taskId) as TaskTemplate;
			if (taskTemp == null)
			{
				UnityEngine.Debug.Log("********task" + taskId.ToString() + "can not show,task template is lost");
				return	false;
			}
			
			if (taskTemp.style !=	TaskType.NormalTask)
			{
				return false;
			}
			
			if (taskTemp.showCond == null)
				return	true;
			
			// Level bounds are inclusive: with lowerLevel 10 and upperLevel 20, display levels 10
			// through 20 pass.
			if (taskTemp.showCond.upperLevel < player.DisplayLevel())
			{
				return	false;
			}

			if (taskTemp.showCond.lowerLevel > player.DisplayLevel())
			{
				return	false;
			}
			
			if (taskTemp.showCond.genderReq != Gender.Both && taskTemp.showCond.genderReq != player.CurrentGender())
			{
				return	false;
			}

			if (taskTemp.showCond.preTasks !=	null)
			{
				bool	hasPreTask	= false;
				// AND needs every listed task in completedTasks, and OR needs at least one. Any
				// other relation value skips the prerequisite check. An empty list passes under
				// AND but fails under OR, because hasPreTask stays false.
				if (taskTemp.showCond.preTaskRelation	== TaskRelation.AND)
				{
					foreach (int num in taskTemp.showCond.preTasks)
					{
						if (!completedTasks.ContainsKey(num))
						{
							return	false;
						}
					}
				}
				else if (taskTemp.showCond.preTaskRelation == TaskRelation.OR)
				{
					foreach (int num in taskTemp.showCond.preTasks)
					{
						if (completedTasks.ContainsKey(num))
						{
							hasPreTask	= true;
						}
					}
					if (!hasPreTask)
					{
						return	false;
					}
				}
			}

			if (taskTemp.showCond.conflictTasks != null)
			{
				// Having completed any one conflicting task hides this one for good, since
				// completedTasks entries are only ever added.
				foreach (int num in taskTemp.showCond.conflictTasks)
				{
					if (completedTasks.ContainsKey(num))
					{
						return	false;
					}
				}
			}

			// Time checks use the server clock from Game.Instance.CurrentTimeServer, not the
			// device clock. The open and close bounds are inclusive: a current time equal to
			// either one passes.
			DateTime currentTime = global::App.Layout.TimeFormatter.FromUnixTime(Game.Instance.CurrentTimeServer);
			if (taskTemp.showCond.openTime != null)
			{
				DateTime	openTime	= global::ActivityControllers.TimeUtil.ParseTimestamp(taskTemp.showCond.openTime);
				if (currentTime < openTime)
				{
					return	false;
				}
			}

			if (taskTemp.showCond.closeTime != null)
			{
				DateTime closeTime = global::ActivityControllers.TimeUtil.ParseTimestamp(taskTemp.showCond.closeTime);
				if (currentTime > closeTime)
				{
					return	false;
				}
			}
			
			// The completed record for this template enforces repeat caps. With max_repeat1 at 3
			// and RepeatCount1 already 3, the task is hidden. A clear mode of ENoneClear turns
			// that counter's cap off.
			TaskEntry taskInfo = ExtendedIDictionary.Get<int, TaskEntry>(TaskManager.GetInstance().GetCompletedTasks(), taskTemp.id);
			if (taskInfo != null)
			{
				if (taskTemp.clear_mode1 != TaskClearMode.ENoneClear && taskInfo.GetRepeatCount1() >= taskTemp.max_repeat1)
				{
					return false;
				}
				if (taskTemp.clear_mode2 != TaskClearMode.ENoneClear && taskInfo.GetRepeatCount2() >= taskTemp.max_repeat2)
				{
					return false;
				}
			}
			
			if (taskTemp.showCond.openWeek != null)
			{
				int.Parse(taskTemp.showCond.openWeek);
				// openWeek is read as one character per day, Monday first, and only '0' closes a
				// day: "1111100" hides the task on Saturday and Sunday. Checking a Sunday needs at
				// least seven characters.
				switch (currentTime.DayOfWeek)
				{
				case System.DayOfWeek.Monday:
					if (taskTemp.showCond.openWeek[0] == '0')
						return false;
					break;
				case System.DayOfWeek.Tuesday:
					if (taskTemp.showCond.openWeek[1] == '0')
						return false;
					break;
				case System.DayOfWeek.Wednesday:
					if (taskTemp.showCond.openWeek[2] == '0')
						return false;
					break;
				case System.DayOfWeek.Thursday:
					if (taskTemp.showCond.openWeek[3] == '0')
						return false;
					break;
				case System.DayOfWeek.Friday:
					if (taskTemp.showCond.openWeek[4] == '0')
						return false;
					break;
				case System.DayOfWeek.Saturday:
					if (taskTemp.showCond.openWeek[5] == '0')
						return false;
					break;
				case System.DayOfWeek.Sunday:
					if (taskTemp.showCond.openWeek[6] == '0')
						return false;
					break;
				}
				
				// Start and end times are read as two hour digits, one separator, then two minute
				// digits. The window is inclusive within a single day: "08:30" to "22:00" admits
				// 08:30 through 22:00 and rejects 08:29 and 22:01. It is checked only when
				// openWeek is set.
				int	fromHour	= int.Parse(taskTemp.showCond.openWeekStartTime.Substring(0, 2));
				int	fromMin		= int.Parse(taskTemp.showCond.openWeekStartTime.Substring(3, 2));
				if (currentTime.Hour < fromHour)
					return	false;
				if ((currentTime.Hour == fromHour) && (currentTime.Minute < fromMin))
					return	false;
				
				int	toHour	= int.Parse(taskTemp.showCond.openWeekEndTime.Substring(0, 2));
				int toMin	= int.Parse(taskTemp.showCond.openWeekEndTime.Substring(3, 2));
				if (currentTime.Hour > toHour)
					return	false;
				if ((currentTime.Hour == toHour) && (currentTime.Minute > toMin))
					return	false;
				
			}//判定开启星期几
			
			// Roles created later than latestCreateTime are hidden. The check is a string
			// comparison, so it orders correctly only if latestCreateTime uses the same 14-digit
			// layout as roleCreateTime.
			if (!taskTemp.showCond.latestCreateTime.IsNullOrEmpty())
			{
				if (roleCreateTime.IsNullOrEmpty())
				{
					DateTime	dateTime	= SessionController.GetInstance().GetRoleCreateTime();
					// The D4 and D2 padding keep every part at a fixed width, so string order
					// follows time order for equal-length digit strings.
					roleCreateTime	= dateTime.Year.ToString("D4")
						+ dateTime.Month.ToString("D2")
						+ dateTime.Day.ToString("D2")
						+ dateTime.Hour.ToString("D2")
						+ dateTime.Minute.ToString("D2")
						+ dateTime.Second.ToString("D2");
				}
				
				if (roleCreateTime.CompareTo(taskTemp.showCond.latestCreateTime) > 0)
				{
					return false;
				}
			}

			if (taskTemp.showCond.is_married)
			{
				// Tasks flagged is_married need a nonzero Stamp() on the local player.
				if (((Player)LocalPlayer.GetInstance()).Stamp() == 0)
				{
					return false;
				}
			}

			if (taskTemp.showCond.faction_level_range != null)
			{
				// faction_level_range is read as an inclusive [min, max] pair over ClubBadgeLevel,
				// and it needs at least two elements.
				if ((LocalPlayer.GetInstance().ClubBadgeLevel() < taskTemp.showCond.faction_level_range[0]) || (LocalPlayer.GetInstance().ClubBadgeLevel() > taskTemp.showCond.faction_level_range[1]))
				{
					return false;
				}
			}
			
			if (taskTemp.showCond.isInMeetRoom)
			{
				// Shown only while RoomState reports the Meet play phase.
				if (RoomState.GetInstance().GetPlayPhase() != RoomMode.Meet)
				{
					return	false;
				}
			}
			
			return	true;
		}
		
		// 判定是否可以用领取
		public bool CanAcceptTask(int taskId)
		{
			// Follows the same steps as CanShowTask but uses acceptCond and logs each rejection.
			// It does not check style, is_married, faction range or room phase, and it tests the
			// repeat cap before the time window. A rejection for role creation time is not logged.
			var	player	= LocalPlayer.GetInstance();
			
			TaskTemplate taskTemp = Template.GetValue(taskId) as TaskTemplate;
			if (taskTemp == null)
			{
				UnityEngine.Debug.Log("********task" + taskId.ToString() + "can not accept,task template is lost");
				return	false;
			}
			
			if (taskTemp.acceptCond == null)
				return	true;
			
			if (taskTemp.acceptCond.upperLevel < player.DisplayLevel())
			{
				UnityEngine.Debug.Log("********task" + taskId.ToString() + "can not accept, upper level" + taskTemp.acceptCond.upperLevel.ToString() + "player.level" + player.DisplayLevel().ToString());
				if (taskId == 2000003)
				{
					UnityEngine.Debug.Log(" task 2000003 upper level" + taskTemp.acceptCond.upperLevel.ToString() + "player.level" + player.DisplayLevel().ToString());
				}
				return	false;
			}
			
			if (taskTemp.acceptCond.lowerLevel > player.DisplayLevel())
			{
				UnityEngine.Debug.Log("********task" + taskId.ToString() + "can not accept, lower level" + taskTemp.acceptCond.lowerLevel.ToString() + "player.level" + player.DisplayLevel().ToString());
				if (taskId == 2000003)
				{
					UnityEngine.Debug.Log(" task 2000003 lower level" + taskTemp.acceptCond.lowerLevel.ToString() + "player.level" + player.DisplayLevel().ToString());
				}
				return	false;
			}
			
			if (taskTemp.acceptCond.genderReq != Gender.Both && taskTemp.acceptCond.genderReq != player.CurrentGender())
			{
				UnityEngine.Debug.Log("********task" + taskId.ToString() + "can not accept, genderReq" + taskTemp.acceptCond.genderReq.ToString() + "player.Gender" + player.CurrentGender().ToString());
				return	false;
			}

			if (taskTemp.acceptCond.preTasks !=	null)
			{
				bool	hasPreTask	= false;
				if (taskTemp.acceptCond.preTaskRelation	== TaskRelation.AND)
				{
					foreach (int num in taskTemp.acceptCond.preTasks)
					{
						if (!completedTasks.ContainsKey(num))
						{
							UnityEngine.Debug.Log("********task" + taskId.ToString() + "can not accept, pre Task" + num.ToString() + "has not finished");
							return	false;
						}
					}
				}
				else if (taskTemp.acceptCond.preTaskRelation == TaskRelation.OR)
				{
					foreach (int num in taskTemp.acceptCond.preTasks)
					{
						if (completedTasks.ContainsKey(num))
						{
							hasPreTask	= true;
						}
					}
					if (!hasPreTask)
					{
						UnityEngine.Debug.Log("********task" + taskId.ToString() + "can not accept, has not finished only one pre task");
						return	false;
					}
				}
			}

			if (taskTemp.acceptCond.conflictTasks != null)
			{
				foreach (int num in taskTemp.acceptCond.conflictTasks)
				{
					if (completedTasks.ContainsKey(num))
					{
						UnityEngine.Debug.Log("********task" + taskId.ToString() + "can not accept, conflict task " + num.ToString() + "has finished");
						return	false;
					}
				}
			}

			TaskEntry taskInfo = ExtendedIDictionary.Get<int, TaskEntry>(TaskManager.GetInstance().GetCompletedTasks(), taskTemp.id);
			if (taskInfo != null)
			{
				if (taskTemp.clear_mode1 != TaskClearMode.ENoneClear && taskInfo.GetRepeatCount1() >= taskTemp.max_repeat1)
				{
					UnityEngine.Debug.Log("********task" + taskId.ToString() + "can not accept, task repeat1" + taskInfo.GetRepeatCount1().ToString() + "but max task repeat1 is " + taskTemp.max_repeat1.ToString());
					return false;
				}
				if (taskTemp.clear_mode2 != TaskClearMode.ENoneClear && taskInfo.GetRepeatCount2() >= taskTemp.max_repeat2)
				{
					UnityEngine.Debug.Log("********task" + taskId.ToString() + "can not accept, task repeat2" + taskInfo.GetRepeatCount2().ToString() + "but max task repeat2 is " + taskTemp.max_repeat2.ToString());
					return false;
				}
			}

			DateTime currentTime = global::App.Layout.TimeFormatter.FromUnixTime(Game.Instance.CurrentTimeServer);
			if (taskTemp.acceptCond.openTime != null)
			{
				DateTime	openTime	= global::ActivityControllers.TimeUtil.ParseTimestamp(taskTemp.acceptCond.openTime);
				if (currentTime < openTime)
				{
					UnityEngine.Debug.Log("********task" + taskId.ToString() + "can not accept, task open time is" + openTime.ToString() + "but now is " + currentTime.ToString());
					return	false;
				}
			}

			if (taskTemp.acceptCond.closeTime != null)
			{
				DateTime closeTime = global::ActivityControllers.TimeUtil.ParseTimestamp(taskTemp.acceptCond.closeTime);
				if (currentTime > closeTime)
				{
					UnityEngine.Debug.Log("********task" + taskId.ToString() + "can not accept, task close time is " + closeTime.ToString() + "but now is " + currentTime.ToString());
					return	false;
				}
			}
			
			if (taskTemp.acceptCond.openWeek != null)
			{
				int.Parse(taskTemp.acceptCond.openWeek);
				switch (currentTime.DayOfWeek)
				{
					case System.DayOfWeek.Monday:
						if (taskTemp.acceptCond.openWeek[0] == '0')
						{
							UnityEngine.Debug.Log("********task" + taskId.ToString() + "can not accept, open week is not monday");
							return false;
						}
						break;
					case System.DayOfWeek.Tuesday:
						if (taskTemp.acceptCond.openWeek[1] == '0')
						{
							UnityEngine.Debug.Log("********task" + taskId.ToString() + "can not accept, open week is not Tuesday");
							return false;
						}
						break;
					case System.DayOfWeek.Wednesday:
						if (taskTemp.acceptCond.openWeek[2] == '0')
						{
							UnityEngine.Debug.Log("********task" + taskId.ToString() + "can not accept, open week is not Wednesday");
							return false;
						}
						break;
					case System.DayOfWeek.Thursday:
						if (taskTemp.acceptCond.openWeek[3] == '0')
						{
							UnityEngine.Debug.Log("********task" + taskId.ToString() + "can not accept, open week is not Thursday");
							return false;
						}
						break;
					case System.DayOfWeek.Friday:
						if (taskTemp.acceptCond.openWeek[4] == '0')
						{
							UnityEngine.Debug.Log("********task" + taskId.ToString() + "can not accept, open week is not Friday");
							return false;
						}
						break;
					case System.DayOfWeek.Saturday:
						if (taskTemp.acceptCond.openWeek[5] == '0')
						{
							UnityEngine.Debug.Log("********task" + taskId.ToString() + "can not accept, open week is not Saturday");
							return false;
						}
						break;
					case System.DayOfWeek.Sunday:
						if (taskTemp.acceptCond.openWeek[6] == '0')
						{
							UnityEngine.Debug.Log("********task" + taskId.ToString() + "can not accept, open week is not Sunday");
							return false;
						}
						break;
				}
				
				int	fromHour	= int.Parse(taskTemp.acceptCond.openWeekStartTime.Substring(0, 2));
				int	fromMin		= int.Parse(taskTemp.acceptCond.openWeekStartTime.Substring(3, 2));
				if (currentTime.Hour < fromHour)
				{
					UnityEngine.Debug.Log("********task" + taskId.ToString() + "can not accept, start hour is " + fromHour.ToString() + "but now is" + currentTime.Hour.ToString());
					return	false;
				}
				
				if ((currentTime.Hour == fromHour) && (currentTime.Minute < fromMin))
				{
					UnityEngine.Debug.Log("********task" + taskId.ToString() + "can not accept, end hour is " + fromMin.ToString() + "but now is" + currentTime.Minute.ToString());
					return	false;
				}
				
				int	toHour	= int.Parse(taskTemp.acceptCond.openWeekEndTime.Substring(0, 2));
				int toMin	= int.Parse(taskTemp.acceptCond.openWeekEndTime.Substring(3, 2));
				if (currentTime.Hour > toHour)
				{
					UnityEngine.Debug.Log("********task" + taskId.ToString() + "can not accept, end hour is " + toHour.ToString() + "but now is" + currentTime.Hour.ToString());
					return	false;
				}
				
				if ((currentTime.Hour == toHour) && (currentTime.Minute > toMin))
				{
					UnityEngine.Debug.Log("********task" + taskId.ToString() + "can not accept, end minute is " + toMin.ToString() + "but now is" + currentTime.Minute.ToString());
					return	false;
				}
				
			}//判定开启星期几
			
			if (!taskTemp.acceptCond.latestCreateTime.IsNullOrEmpty())
			{
				// Shares the roleCreateTime cache with CanShowTask, so whichever check runs first
				// builds it.
				if (roleCreateTime.IsNullOrEmpty())
				{
					DateTime	dateTime	= SessionController.GetInstance().GetRoleCreateTime();
					roleCreateTime	= dateTime.Year.ToString("D4")
						+ dateTime.Month.ToString("D2")
						+ dateTime.Day.ToString("D2")
						+ dateTime.Hour.ToString("D2")
						+ dateTime.Minute.ToString("D2")
						+ dateTime.Second.ToString("D2");
				}
				
				if (roleCreateTime.CompareTo(taskTemp.acceptCond.latestCreateTime) > 0)
				{
					return false;
				}
			}
			
			return	true;
		}
		
		public void Refresh()
		{
		}
		
		// 每timemer刷新时候的处理
		public bool RefreshTasks()
		{
			bool	isChanged	= false;

			// Walks every template. A showable template not yet active is added as Acceptable or
			// NotAcceptable, depending on CanAcceptTask. One that is no longer showable is dropped
			// only if it is neither Accepted nor Completed, so tasks in progress survive a change
			// in conditions. Drops do not set isChanged or notify anyone.
			foreach (TaskTemplate temp in Template.Items<TaskTemplate>())
			{
				if (this.CanShowTask(temp.id))
				{
					if (!activeTasks.ContainsKey(temp.id))
					{
						UnityEngine.Debug.Log("~~~~~~~~~~~~~~~~~~~~~~~~Add Task : " + temp.name);
						TaskState2 taskStatus = TaskState2.NotAcceptable;
						if (this.CanAcceptTask(temp.id))
						{
							taskStatus = TaskState2.Acceptable;
						}
						
						TaskEntry newTask = new TaskEntry(temp.id, taskStatus);
						activeTasks.Add(temp.id, newTask);
						isChanged = true;
					}
				}
				else if (activeTasks.ContainsKey(temp.id) && (activeTasks[temp.id].GetStatus() != TaskState2.Accepted) && (activeTasks[temp.id].GetStatus() != TaskState2.Completed))
				{
					activeTasks.Remove(temp.id);
				}
			}
			
			// changed fires before promotion, so listeners see the new entries first;
			// statusChanged then fires from MarkAcceptableTasks if any entry was promoted.
			if (isChanged && (changed != null))
			{
				changed.Invoke();
			}

			// MarkAcceptableTasks sits on the left of || so it always runs. With the operands
			// swapped, a true isChanged would short-circuit it and skip the promotion pass.
			isChanged	= this.MarkAcceptableTasks()	|| isChanged;
			return isChanged;
		}
		
		// 检测任务状态
		public bool MarkAcceptableTasks()
		{
			bool	isChanged	= false;
			// Only moves NotAcceptable to Acceptable and never demotes, so an Acceptable task
			// stays that way even if its accept conditions stop holding. It changes entries, not
			// the dictionary, so iterating Values while it runs is allowed.
			foreach (TaskEntry	taskInfo	in activeTasks.Values)
			{
				if (taskInfo.GetStatus() == TaskState2.NotAcceptable)
				{
					if (this.CanAcceptTask(taskInfo.GetTaskId()))
					{
						taskInfo.SetStatus(TaskState2.Acceptable);
						isChanged	= true;
					}
				}
			}
			if (isChanged && (statusChanged != null))
			{
				statusChanged.Invoke();
			}
			
			return	isChanged;
		}
		
		// task数值被改变
		public void AddActiveTask(int taskId, TaskEntry task)
		{
			// The indexer replaces any entry with the same id, so server data overwrites local
			// state, and taskAdded fires both for new and for replaced entries.
			GetActiveTasks()[taskId]	= task;
			if (taskAdded != null)
				taskAdded(taskId);
		}
		
		// 删除一个task
		public void AbandonTask(int taskId)
		{
			// Records a repeat in completedTasks before removing the task. Abandoning and claiming
			// a reward therefore both count toward prerequisites and repeat caps.
			TaskTemplate taskTemp = Template.GetValue(taskId) as TaskTemplate;
			this.RecordTaskRepeat(taskTemp);
			
			activeTasks.Remove(taskId);

			if (taskRemoved != null)
				taskRemoved(taskId);
		}
		
		public void SetTaskStatus(TaskEntry task, TaskState2 taskStatus)
		{
			// Notifies taskStatusChanged with the task id. MarkAcceptableTasks instead sets status
			// directly and raises only statusChanged.
			task.SetStatus(taskStatus);
			if (taskStatusChanged != null)
				taskStatusChanged(task.GetTaskId());
		}
		
		// 完成一个task时候对任务集记录的操作
		public void RecordTaskRepeat(TaskTemplate	taskTemp)
		{
			// The first completion creates a Completed entry and sets to 1 each counter whose
			// clear mode is not ENoneClear; later completions add 1. With only clear_mode1 active,
			// three completions leave RepeatCount1 at 3 and RepeatCount2 at 0.
			TaskEntry taskInfo = ExtendedIDictionary.Get<int, TaskEntry>(TaskManager.GetInstance().GetCompletedTasks(), taskTemp.id);
			if (taskInfo == null)
			{
				taskInfo = new TaskEntry(taskTemp.id, TaskState2.Completed);
				if (taskTemp.clear_mode1 != TaskClearMode.ENoneClear)
				{
					taskInfo.SetRepeatCount1(1);
				}
				if (taskTemp.clear_mode2 != TaskClearMode.ENoneClear)
				{
					taskInfo.SetRepeatCount2(1);
				}
				TaskManager.GetInstance().GetCompletedTasks().Add(taskTemp.id, taskInfo);
			}
			else
			{
				if (taskTemp.clear_mode1 != TaskClearMode.ENoneClear)
				{
					taskInfo.SetRepeatCount1(taskInfo.GetRepeatCount1() + 1);
				}
				if (taskTemp.clear_mode2 != TaskClearMode.ENoneClear)
				{
					taskInfo.SetRepeatCount2(taskInfo.GetRepeatCount2() + 1);
				}
			}
		}

		// The server's task commands; registered when the game (re)starts.
		public void RegisterHandlers()
		{
			const string owner = "TaskManager";
			// All five commands register under the same owner name with the same value 3000, and
			// every handler returns true whatever the retcode.
			DanceGame.MessageBus.Register(owner, LANRAREL.GetTaskInfo_Re.COMMAND_TYPE, 3000, new DanceGame.MessageBus.CommandHandler(OnTaskInfo));
			DanceGame.MessageBus.Register(owner, LANRAREL.VaryTaskNotify.COMMAND_TYPE, 3000, new DanceGame.MessageBus.CommandHandler(OnTaskVaried));
			DanceGame.MessageBus.Register(owner, LANRAREL.ObtainTask_Re.COMMAND_TYPE, 3000, new DanceGame.MessageBus.CommandHandler(OnTaskObtained));
			DanceGame.MessageBus.Register(owner, LANRAREL.DeleteTask_Re.COMMAND_TYPE, 3000, new DanceGame.MessageBus.CommandHandler(OnTaskDeleted));
			DanceGame.MessageBus.Register(owner, LANRAREL.ObtainTaskReward_Re.COMMAND_TYPE, 3000, new DanceGame.MessageBus.CommandHandler(OnTaskRewardObtained));
		}

		private bool OnTaskInfo(LANRAREL.Command command)
		{
			LANRAREL.GetTaskInfo_Re re = (LANRAREL.GetTaskInfo_Re)command;
			// A nonzero retcode is ignored. Each entry in activelist goes through ApplyTaskDetail,
			// and active tasks missing from the list are kept.
			if (re.retcode == 0)
			{
				re.state.activelist.ForEach(ApplyTaskDetail);
			}
			return true;
		}

		private bool OnTaskVaried(LANRAREL.Command command)
		{
			ApplyTaskDetail(((LANRAREL.VaryTaskNotify)command).vary);
			return true;
		}

		// The server's status is a TaskState2 value, and its repeat_count the progress shown against the template's.
		private void ApplyTaskDetail(LANRAREL.Rpcdata.TaskDataDetail detail)
		{
			// A fresh entry replaces any existing one, so earlier local counters for this id are
			// lost, and repeat_count lands only in RepeatCount1.
			TaskEntry task = new TaskEntry(detail.taskid, (TaskState2)detail.status);
			task.SetRepeatCount1(detail.repeat_count);
			AddActiveTask(detail.taskid, task);
		}

		private bool OnTaskObtained(LANRAREL.Command command)
		{
			LANRAREL.ObtainTask_Re re = (LANRAREL.ObtainTask_Re)command;
			TaskEntry task;
			// Only updates a task that is already active. A reply for an unknown id is ignored,
			// and PlayerGuideManager is not told about it.
			if (re.retcode == 0 && activeTasks.TryGetValue(re.taskid, out task))
			{
				SetTaskStatus(task, TaskState2.Accepted);
				PlayerGuideManager.Instance().OnTaskAccepted(re.taskid);
			}
			return true;
		}

		private bool OnTaskDeleted(LANRAREL.Command command)
		{
			LANRAREL.DeleteTask_Re re = (LANRAREL.DeleteTask_Re)command;
			if (re.retcode == 0)
			{
				// Deleting goes through AbandonTask, so a dropped task also adds a repeat in
				// completedTasks before the guide manager is told.
				AbandonTask(re.taskid);
				PlayerGuideManager.Instance().OnTaskAbandoned(re.taskid);
			}
			return true;
		}

		// A claimed reward finishes the task: it counts as a repeat, leaves the active tasks and the
		// listeners are told, as TaskController takes a finished task.
		private bool OnTaskRewardObtained(LANRAREL.Command command)
		{
			LANRAREL.ObtainTaskReward_Re re = (LANRAREL.ObtainTaskReward_Re)command;
			if (re.retcode == 0)
			{
				AbandonTask(re.taskid);
			}
			return true;
		}

		/*
		 * Attribute
		 */
		public Dictionary<int, TaskEntry> GetActiveTasks()
		{
			return activeTasks;
		}
 	
		public Dictionary<int, TaskEntry> GetCompletedTasks()
		{
			return completedTasks;
		}

		/// <summary>
		/// Returns the same dictionary as GetActiveTasks; changes made through it alter the
		/// manager's state without notifying listeners.
		/// </summary>
		public Dictionary<int, TaskEntry> GetTasks()
		{
			return activeTasks;
		}
		
		// 查询任务
		public void CollectVisibleTasks(TaskShowType showType, List<TaskEntry> showList)
		{
			// Matching completed tasks are inserted at the front and the rest appended in
			// dictionary order, so completed tasks come out in reverse of enumeration order. EAll
			// matches every showStyle. showList is not cleared first, so callers pass an empty
			// list.
			foreach (TaskEntry taskInfo in activeTasks.Values)
			{
				TaskTemplate taskTemp = Template.GetValue(taskInfo.GetTaskId()) as TaskTemplate;
				
				// 类型匹配
				if ((taskTemp.showStyle == showType) || (showType == TaskShowType.EAll))
				{
					if (taskInfo.GetStatus() == TaskState2.Completed)
					{
						showList.Insert(0, taskInfo);
					}
					else
					{
						showList.Add(taskInfo);
					}
				}
			}
		}
	}// class TaskManager
}
