using System.Security.Cryptography;

namespace LANRAREL.Common.Security
{
	/// <summary>
	/// HMAC-MD5 keyed by SetParameter (the key is copied) over everything passed to Update; Final
	/// puts the 16-byte MAC into o.
	/// </summary>
	public class HMAC_MD5Hash : Security
	{
		private IncrementalHash hmac = IncrementalHash.CreateHMAC(HashAlgorithmName.MD5, new byte[0]);

		public override void SetParameter(Octets o)
		{
			hmac = IncrementalHash.CreateHMAC(HashAlgorithmName.MD5, o.getBytes());
		}

		public override Octets Update(Octets o)
		{
			hmac.AppendData(o.array(), 0, o.size());
			return o;
		}

		public override Octets Final(Octets o)
		{
			return o.replace(hmac.GetHashAndReset());
		}

		public override object Clone()
		{
			return new HMAC_MD5Hash();
		}
	}
}
