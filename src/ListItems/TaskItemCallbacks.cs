/*
 * Mediator holding the two handlers that task rows call on selection and on click.
 */
namespace ListItems
{
	public class TaskItemCallbacks : DanceGame.ItemMediator
	{
		public TaskItemHandler OnSelected;
		public TaskItemHandler OnClicked;

		public delegate void TaskItemHandler(DanceGame.ListItemProxy proxy, bool value);
	}
}
