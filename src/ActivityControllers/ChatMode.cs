namespace ActivityControllers
{
	/// <summary>
	/// How much of the chat panel is shown: nothing, the button, the mini view or the full view.
	/// </summary>
	public enum ChatMode
	{
		HIDE,
		BUTTON,
		MINI,
		FULL
	}
}
