/*
 * Downloads a newline-separated word list, builds one regex of literal alternatives from it, and
 * masks matching text with asterisks. Until a non-empty list loads, Censor returns text unchanged.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Collections;
using System.Collections.Generic;
using App.Layout;
namespace ActivityControllers
{
	public static class WordFilter
	{
		/// <summary>
		/// Stays null until a non-empty list is parsed; an empty or failed download keeps any
		/// earlier regex.
		/// </summary>
		private static Regex filterRegex;
		private static string filterWordsPath = "configs/filterwords.txt";
		public static IEnumerator DownloadWords()
		{
			WebItem webItem = Game.TryDownload(filterWordsPath, new System.Action<WebItem>(OnWordsDownloaded));
    		yield return webItem.WaitForDownload();
    		webItem.Dispose();
		}
		private static void OnWordsDownloaded(WebItem g)
		{
			try
			{
				using (MemoryStream memoryStream = new MemoryStream(g.bytes))
				{
					using (StreamReader streamReader = new StreamReader(memoryStream))
					{
						string pattern = "\\$|\\[|\\]|\\(|\\)|\\{|\\}|\\*|\\+|\\.|\\?|\\\\|\\^|\\|";
						Regex regex = new Regex(pattern);
						// The set drops lines that are duplicates after trimming.
						HashSet<string> hashSet = new HashSet<string>();
						string input;
						while ((input = streamReader.ReadLine()) != null)
						{
							input = input.Trim();
							if (input.Length > 0)
							{
								// Prefixes each regex metacharacter with a backslash, e.g. a+b
								// becomes a\+b, so every word matches literally.
								input = regex.Replace(input, "\\${0}");
								hashSet.Add(input);
							}
						}
						if (hashSet.Count > 0)
						{
							pattern = ExtendedString.Join<string>("|", hashSet);
							WordFilter.filterRegex = new Regex(pattern);
						}
					}
				}
			}
			catch (Exception ex)
			{
				DebugLog.LogError("web= {0}, error = {1}", new object[]
				{
					g,
					ex
				});
			}
		}
		public static string Censor(string g)
		{
			bool flag = WordFilter.filterRegex != null;
			string result;
			if (flag)
			{
				// Each case-sensitive match, even inside a longer word, becomes exactly three
				// asterisks whatever its length.
				result = WordFilter.filterRegex.Replace(g, "***");
			}
			else
			{
				result = g;
			}
			return result;
		}
	}
}
