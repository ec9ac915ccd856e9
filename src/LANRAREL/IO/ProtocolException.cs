/*
 * Thrown by Protocol.Decode for an unknown type, oversize or unreadable body.
 */
using System;

namespace LANRAREL.IO
{
	public class ProtocolException : Exception
	{
		public ProtocolException(string message) : base(message)
		{
		}
	}
}
