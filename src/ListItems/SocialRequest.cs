/*
 * Friend request record holding role, message, kind and whether it is incoming or outgoing.
 */
namespace ListItems
{
	public class SocialRequest
	{
		public long RoleId;
		public string Message;
		public sbyte Kind;
		public RequestDirection Direction;

		public enum RequestDirection
		{
			Incoming = 0,
			Outgoing = 1,
		}
	}
}
