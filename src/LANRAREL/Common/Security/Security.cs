namespace LANRAREL.Common.Security
{
	/// <summary>
	/// A transform over Octets: a cipher on a session's input or output, a hash, or a source of
	/// random bytes. SetParameter gives the key; Update works on the data; Final ends a hash.
	/// </summary>
	public abstract class Security
	{
		public virtual void SetParameter(Octets o)
		{
		}

		public virtual Octets Update(Octets o)
		{
			return o;
		}

		public virtual Octets Final(Octets o)
		{
			return o;
		}

		public static Security Create(string name)
		{
			switch (name)
			{
			case "RANDOM":
				return new RandomSecurity();
			case "ARCFOURSECURITY":
				return new ARCFourSecurity();
			case "DECOMPRESSARCFOURSECURITY":
				return new DecompressARCFourSecurity();
			}
			return new NullSecurity();
		}
	}

	/// <summary>
	/// Leaves the data as it is; a session starts with it on both sides.
	/// </summary>
	public sealed class NullSecurity : Security
	{
	}
}
