/*
 * Maps resource paths to versioned file names through a table keyed by the hashed path. A lookup
 * hashes the requested path with Md5Util.HashString and reads the table. A nested XML handler
 * collects path and md5 attribute values from node elements into two static lists, which are
 * cleared at the start of each parse.
 */
using System.Collections.Generic;
using App.Layout;
using Mono.Xml;

namespace Gameplay
{
	public static class ResourceMd5Table
	{
		private class Md5ManifestParser : SmallXmlParser.IContentHandler
		{
			public static List<string> Paths = new List<string>();

			public static List<string> Md5s = new List<string>();

			public void OnStartParsing(SmallXmlParser parser)
			{
				ResourceMd5Table.Md5ManifestParser.Paths.Clear();
				ResourceMd5Table.Md5ManifestParser.Md5s.Clear();
			}

			public void OnEndParsing(SmallXmlParser parser)
			{
			}

			public void OnStartElement(string name, SmallXmlParser.IAttrList attributes)
			{
				if (name == "node")
				{
					string[] array = attributes.GetNames();
					string[] array2 = attributes.GetValues();
					// Path and md5 values are appended independently, so the two lists pair up by
					// index only when every node carries both attributes.
					for (int i = 0; i < array.Length; i++)
					{
						string text = array[i];
						if (text == "path")
						{
							ResourceMd5Table.Md5ManifestParser.Paths.Add(array2[i]);
						}
						else if (text == "md5")
						{
							ResourceMd5Table.Md5ManifestParser.Md5s.Add(array2[i]);
						}
					}
				}
			}

			public void OnEndElement(string name)
			{
			}

			public void OnChars(string ch)
			{
			}

			public void OnIgnorableWhitespace(string s)
			{
			}

			public void OnProcessingInstruction(string name, string text)
			{
			}
		}

		private static Dictionary<string, string> resourceMd5s = new Dictionary<string, string>();

		/// <summary>
		/// On a hit returns the stored value under the root/ prefix; on a miss logs a warning and
		/// returns the path with a not-found suffix instead of throwing.
		/// </summary>
		public static string GetVersionedPath(string path)
		{
			string key = Md5Util.HashString(path);
			string str;
			if (ResourceMd5Table.resourceMd5s.TryGetValue(key, out str))
			{
				return "root/" + str;
			}
			DebugLog.Warning("{0} 's md5 is not found, _mResourceMD5s.Count={1}", new object[]
			{
				path,
				ResourceMd5Table.resourceMd5s.Count
			});
			return path + "---md5-is-not-found";
		}

		/// <summary>
		/// Works like GetVersionedPath but returns the stored value bare; path is replaced by its
		/// hash, so on a miss the suffix is added to the hashed path.
		/// </summary>
		public static string GetMd5(string path)
		{
			path = Md5Util.HashString(path);
			string str;
			if (ResourceMd5Table.resourceMd5s.TryGetValue(path, out str))
			{
				return str;
			}
			DebugLog.Warning("{0} 's md5 is not found, _mResourceMD5s.Count={1}", new object[]
			{
				path,
				ResourceMd5Table.resourceMd5s.Count
			});
			return path + "---md5-is-not-found";
		}
	}
}
