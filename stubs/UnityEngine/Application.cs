// Stand-in for the Unity engine's Application: data paths under FrameLoop.DataRoot, the platform
// of this machine, Quit, and level loading (scenes have no content here: a load drops the objects
// not kept by DontDestroyOnLoad, or none when additive, at the end of the frame).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor,
		OSXPlayer,
		WindowsPlayer,
		WindowsEditor,
		IPhonePlayer,
		Android,
		LinuxPlayer
	}

	public static class Application
	{
		private class LevelLoad
		{
			public string name;
			public int index;
			public bool additive;
		}

		private static readonly List<LevelLoad> pendingLoads = new List<LevelLoad>();
		private static readonly List<string> levelNames = new List<string>();
		private static string levelName = string.Empty;

		public static RuntimePlatform platform
		{
			get
			{
				if (OperatingSystem.IsWindows()) return RuntimePlatform.WindowsPlayer;
				if (OperatingSystem.IsMacOS()) return RuntimePlatform.OSXPlayer;
				return RuntimePlatform.LinuxPlayer;
			}
		}

		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static bool isWebPlayer { get { return false; } }
		public static int targetFrameRate { get; set; }

		public static string streamingAssetsPath { get { return Folder("Data/StreamingAssets", false); } }
		public static string persistentDataPath { get { return Folder("persistent", true); } }

		private static string Folder(string sub, bool create)
		{
			string path = Path.Combine(FrameLoop.DataRoot, sub).Replace('\\', '/');
			if (create) Directory.CreateDirectory(path);
			return path;
		}

		public static string loadedLevelName { get { return levelName; } }
		public static bool isLoadingLevel { get { return pendingLoads.Count > 0; } }

		public static void Quit() { FrameLoop.QuitRequested = true; }

		/// <summary>Nothing is rendered, so there is no picture to save.</summary>
		public static void CaptureScreenshot(string filename) { }

		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

		public static void LoadLevel(string name) { Queue(name, false); }
		public static void LoadLevelAdditive(string name) { Queue(name, true); }

		/// <summary>Levels are known by the names loaded so far, numbered in that order.</summary>
		private static void Queue(string name, bool additive)
		{
			int index = levelNames.IndexOf(name);
			if (index < 0) { levelNames.Add(name); index = levelNames.Count - 1; }
			pendingLoads.Add(new LevelLoad { name = name, index = index, additive = additive });
		}

		/// <summary>Internal: the frame loop's end of frame finishes the requested loads.</summary>
		internal static void FinishLoadingLevel()
		{
			while (pendingLoads.Count > 0)
			{
				LevelLoad load = pendingLoads[0];
				if (!load.additive)
				{
					foreach (GameObject go in FrameLoop.Objects.ToArray())
						if (!go.destroyed && go.transform.parent == null && !go.keptOnLoad) FrameLoop.DestroyNow(go);
					levelName = load.name;
				}
				pendingLoads.RemoveAt(0);
				if (!load.additive)
					foreach (MonoBehaviour b in FrameLoop.Behaviours.ToArray())
						if (b.live && !b.destroyed) Messages.Call(b, "OnLevelWasLoaded", load.index);
			}
		}

		internal static void Reset()
		{
			pendingLoads.Clear();
			levelNames.Clear();
			levelName = string.Empty;
			targetFrameRate = 0;
		}
	}
}
