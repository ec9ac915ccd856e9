namespace Gameplay
{
	/// <summary>
	/// Task status: a shown only, b can be accepted, c accepted and running, d done and waiting for
	/// its reward.
	/// </summary>
	public enum TaskState2
	{
		NotAcceptable,
		Acceptable,
		Accepted,
		Completed,
		RewardGot,
		a = NotAcceptable,
		Visible = NotAcceptable,
		b = Acceptable,
		NewTask = Acceptable,
		c = Accepted,
		InProgress = Accepted,
		d = Completed,
		Done = Completed
	}
}
