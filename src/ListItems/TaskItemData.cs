/*
 * Wraps one task entry with a checked flag and with its template, looked up by task ID.
 */
namespace ListItems
{
	public class TaskItemData : DanceGame.ListItemData {

		public Gameplay.TaskEntry Task;
		public Metadata.TaskTemplate Template;
		public bool IsChecked;

		public TaskItemData(Gameplay.TaskEntry task)
		{
			Task = task;
			Template = Metadata.Template.GetValue(task.GetTaskId()) as Metadata.TaskTemplate;
		}
	}
}
