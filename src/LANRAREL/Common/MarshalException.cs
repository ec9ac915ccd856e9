/*
 * An exception type that adds no message or data of its own.
 */
using System;

namespace LANRAREL.Common
{
	public sealed class MarshalException : Exception
	{
		public MarshalException()
		{
		}
	}
}
