namespace ActivityControllers
{
	/// <summary>
	/// The huge speaker kinds of MessagePostHugeSpeaker.speaker_type: 1 is the big horn, 2 the
	/// luxury horn.
	/// </summary>
	public enum SpeakerType
	{
		Huge = 1,
		Special = 2
	}
}
