using ICSharpCode.SharpZipLib.Zip.Compression;

namespace LANRAREL.Common.Security
{
	/// <summary>
	/// Input side of a session whose peer compresses then enciphers: Update deciphers o with
	/// ARCFOUR, then inflates it (raw deflate, one stream over the whole session, flushed by the
	/// peer at each send) and puts the plain bytes into o.
	/// </summary>
	public class DecompressARCFourSecurity : ARCFourSecurity
	{
		private readonly Inflater inflater = new Inflater(true);

		public override Octets Update(Octets o)
		{
			inflater.SetInput(base.Update(o).getBytes());
			o.clear();
			byte[] buf = new byte[4096];
			int n;
			while ((n = inflater.Inflate(buf)) > 0)
				o.insert(o.size(), buf, 0, n);
			return o;
		}
	}
}
