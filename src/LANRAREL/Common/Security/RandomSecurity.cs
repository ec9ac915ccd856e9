using System;
using System.Security.Cryptography;

namespace LANRAREL.Common.Security
{
	/// <summary>
	/// Update fills the whole of o with cryptographically random bytes.
	/// </summary>
	public sealed class RandomSecurity : Security
	{
		public override Octets Update(Octets o)
		{
			RandomNumberGenerator.Fill(o.array().AsSpan(0, o.size()));
			return o;
		}
	}
}
