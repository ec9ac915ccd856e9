namespace LANRAREL.IO
{
	/// <summary>
	/// Why a session closed.
	/// </summary>
	public enum CloseCode
	{
		None = 0x00,
		CLOSE_ACTIVE = 0x01,
		CLOSE_ONRECV = 0x02,
		CLOSE_ONSEND = 0x04,
		CLOSE_ONRESET = 0x08,
	}
}
