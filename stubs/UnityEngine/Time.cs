// Stand-in for the Unity engine's Time: game time advanced by the frame loop's fixed step,
// realtimeSinceStartup from the real clock.
using System.Diagnostics;

namespace UnityEngine
{
	public static class Time
	{
		private static readonly Stopwatch clock = Stopwatch.StartNew();
		private static double gameTime;
		private static float lastDelta;
		private static float scale = 1f;

		public static float time { get { return (float)gameTime; } }
		public static float deltaTime { get { return lastDelta; } }
		/// <summary>
		/// This gives the same value as deltaTime, unlike Unity, which smooths it over recent
		/// frames.
		/// </summary>
		public static float smoothDeltaTime { get { return lastDelta; } }
		public static float fixedDeltaTime { get { return FrameLoop.FrameSeconds; } set { FrameLoop.FrameSeconds = value; } }
		public static int frameCount { get; private set; }
		public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }
		public static float timeScale { get { return scale; } set { scale = value; } }

		internal static void Advance(float seconds)
		{
			frameCount++;
			lastDelta = seconds * scale;
			gameTime += lastDelta;
		}

		internal static void Reset()
		{
			gameTime = 0d;
			lastDelta = 0f;
			scale = 1f;
			frameCount = 0;
		}
	}
}
