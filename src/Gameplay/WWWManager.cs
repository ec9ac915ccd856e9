using UnityEngine;

namespace Gameplay
{
	/// <summary>
	/// Sends one request to each url and keeps no answer.
	/// </summary>
	public static class WWWManager
	{
		public static void OpenUrl(string[] urls)
		{
			foreach (string url in urls)
			{
				new WWW(url);
			}
		}
	}
}
