// Stand-in for the Unity engine's Debug and StackTraceUtility: log lines go to the console
// (Console.Out) with a level prefix; drawing calls draw nothing.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }

		private static void Write(string level, object message)
		{
			Console.Out.WriteLine(level + (message != null ? message.ToString() : "Null"));
		}

		public static void Log(object message) { Write("[Log] ", message); }
		public static void LogWarning(object message) { Write("[Warning] ", message); }
		public static void LogError(object message) { Write("[Error] ", message); }
		public static void LogException(Exception exception) { Write("[Exception] ", exception); }
	}

	public static class StackTraceUtility
	{
		public static string ExtractStackTrace() { return new System.Diagnostics.StackTrace(1, true).ToString(); }
	}
}
