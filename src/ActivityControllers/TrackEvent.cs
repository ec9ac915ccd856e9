namespace ActivityControllers
{
	/// <summary>
	/// The UI cameras, one a UI layer: UI1 is camera UIOrthoCamera1.
	/// </summary>
	public enum TrackEvent
	{
		UI1,
		UI2,
		UI3,
		UI4,
		UI5,
		UI6,
		UI7,
		DEFAULT = UI1,
		c = UI3
	}
}
