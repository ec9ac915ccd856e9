using System.Security.Cryptography;

namespace LANRAREL.Common.Security
{
	/// <summary>
	/// MD5 of everything passed to Update; Final puts the 16-byte digest into o and starts over.
	/// </summary>
	public class MD5Hash : Security
	{
		protected IncrementalHash hash = IncrementalHash.CreateHash(HashAlgorithmName.MD5);

		public override Octets Update(Octets o)
		{
			hash.AppendData(o.array(), 0, o.size());
			return o;
		}

		public override Octets Final(Octets o)
		{
			return o.replace(hash.GetHashAndReset());
		}
	}
}
