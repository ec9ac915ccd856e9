using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace App.Layout
{
	/// <summary>
	/// Lower-case hex MD5 of a string's UTF-8 bytes or of a file's bytes.
	/// </summary>
	public static class Md5Util
	{
		public static string HashString(string text)
		{
			return ToHex(MD5.HashData(Encoding.UTF8.GetBytes(text)));
		}

		/// <summary>
		/// A missing file gives an empty string, so it never matches a table entry.
		/// </summary>
		public static string GetFileMd5(string path)
		{
			if (!File.Exists(path))
			{
				return string.Empty;
			}
			using (FileStream stream = File.OpenRead(path))
			{
				return ToHex(MD5.HashData(stream));
			}
		}

		private static string ToHex(byte[] hash)
		{
			StringBuilder builder = new StringBuilder(hash.Length * 2);
			foreach (byte b in hash)
			{
				builder.Append(b.ToString("x2"));
			}
			return builder.ToString();
		}
	}
}
