using System.Security.Cryptography;

namespace LANRAREL.Common.Security
{
	/// <summary>
	/// HMAC-MD5 keyed by SetParameter (the key is copied) over everything passed to Update; Final
	/// puts the 16-byte MAC into o.
	/// </summary>
	public class HMAC_MD5Hash : MD5Hash
	{
		public HMAC_MD5Hash()
		{
			hash = IncrementalHash.CreateHMAC(HashAlgorithmName.MD5, new byte[0]);
		}

		public override void SetParameter(Octets o)
		{
			hash = IncrementalHash.CreateHMAC(HashAlgorithmName.MD5, o.getBytes());
		}
	}
}
