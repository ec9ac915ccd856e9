namespace DanceGame
{
	public enum CameraAnimationType
	{
		None2,
		Disabled,
		Opening,
		StartMove,
		Voting,
		Finale
	}
}
