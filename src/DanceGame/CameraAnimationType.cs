namespace DanceGame
{
	public enum CameraAnimationType
	{
		None2,
		Disabled,
		Opening,
		// The opening's camera move (dance_start_clip_names), whose end confirms the start.
		StartMove = Opening,
		Voting,
		Finale
	}
}
