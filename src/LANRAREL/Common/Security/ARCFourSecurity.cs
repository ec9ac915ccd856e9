namespace LANRAREL.Common.Security
{
	/// <summary>
	/// The ARCFOUR (RC4) stream cipher keyed by SetParameter; Update enciphers o in place, and the
	/// same call deciphers on the other side.
	/// </summary>
	public class ARCFourSecurity : Security
	{
		private readonly byte[] perm = new byte[256];
		private int index1;
		private int index2;

		public override void SetParameter(Octets o)
		{
			byte[] key = o.array();
			int keylen = o.size();
			for (int i = 0; i < 256; i++)
				perm[i] = (byte)i;
			for (int i = 0, j = 0; i < 256; i++)
			{
				j = (j + perm[i] + key[i % keylen]) & 0xFF;
				(perm[i], perm[j]) = (perm[j], perm[i]);
			}
			index1 = index2 = 0;
		}

		public override Octets Update(Octets o)
		{
			byte[] data = o.array();
			for (int k = 0, n = o.size(); k < n; k++)
			{
				index1 = (index1 + 1) & 0xFF;
				index2 = (index2 + perm[index1]) & 0xFF;
				(perm[index1], perm[index2]) = (perm[index2], perm[index1]);
				data[k] ^= perm[(perm[index1] + perm[index2]) & 0xFF];
			}
			return o;
		}
	}
}
