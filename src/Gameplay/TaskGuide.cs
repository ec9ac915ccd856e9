/*
 * When this is the configured accept-task guide, it starts only if a listed task is currently
 * acceptable; any other guide starts normally.
 */
using Metadata;

namespace Gameplay
{
	internal class TaskGuide : PlayerGuideBase
	{
		private TaskTemplate task;

		public TaskGuide(PlayerGuideTemplate t, TaskTemplate ta) : base(t)
		{
			this.task = ta;
		}

		public override bool TryStart()
		{
			PlayerGuideConfig playerGuideConfig = PlayerGuideManager.Instance().PlayerGuideConfig;
			if (playerGuideConfig == null)
			{
				UnityEngine.Debug.Log("Fuck, the config is null!");
			}
			// Only the first task in tasksNeedGuide that exists in the task table decides; if none
			// exists, the guide does not start.
			if (playerGuideConfig.acceptTaskGuideID == this.GuideId)
			{
				int[] tasksNeedGuide = playerGuideConfig.tasksNeedGuide;
				for (int i = 0; i < tasksNeedGuide.Length; i++)
				{
					int key = tasksNeedGuide[i];
					TaskEntry taskEntry;
					if (TaskManager.GetInstance().GetTasks().TryGetValue(key, out taskEntry))
					{
						if (taskEntry.GetStatus() == TaskState2.Acceptable)
						{
							return base.TryStart();
						}
						return false;
					}
				}
			}
			else
			{
				return base.TryStart();
			}
			return false;
		}
	}
}
