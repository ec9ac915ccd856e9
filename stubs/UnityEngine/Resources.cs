// Stand-in for the Unity engine's asset loading, caches, system info, scriptable objects and the
// Android bridge: there are no built-in assets, so a load gives what the engine gives for a
// missing asset (null); the Android bridge does nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path) { return null; }
		public static Object Load(string path, Type systemTypeInstance) { return null; }
		public static T Load<T>(string path) where T : Object { return null; }
		public static Object[] LoadAll(string path) { return new Object[0]; }
		public static Object[] LoadAll(string path, Type systemTypeInstance) { return new Object[0]; }
		public static void UnloadAsset(Object assetToUnload) { }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
		public static Object[] FindObjectsOfTypeAll(Type type) { return Object.FindObjectsOfType(type); }
	}

	/// <summary>A bundle of engine assets. None can be read here (engine assets are not part of this
	/// code), so WWW.assetBundle gives null as the engine does for data that is no bundle.</summary>
	public sealed class AssetBundle : Object
	{
		public Object mainAsset { get { return null; } }
		public bool Contains(string name) { return false; }
		public Object Load(string name) { return null; }
		public Object Load(string name, Type type) { return null; }
		public Object[] LoadAll() { return new Object[0]; }
		public Object[] LoadAll(Type type) { return new Object[0]; }
		public void Unload(bool unloadAllLoadedObjects) { }
	}

	/// <summary>The download cache: versions fetched through WWW.LoadFromCacheOrDownload in this run.</summary>
	public static class Caching
	{
		private static readonly HashSet<string> cached = new HashSet<string>();

		public static long spaceOccupied { get { return 0L; } }
		public static bool IsVersionCached(string url, int version) { lock (cached) return cached.Contains(url + "#" + version); }
		public static bool CleanCache() { lock (cached) cached.Clear(); return true; }
		internal static void Add(string url, int version) { lock (cached) cached.Add(url + "#" + version); }
	}

	public static class SystemInfo
	{
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
		public static string deviceModel { get { return Environment.MachineName; } }
		public static string deviceUniqueIdentifier { get { return Environment.MachineName + "-" + Environment.UserName; } }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type, true); }
	}

	/// <summary>The Android Java bridge: there is no Java side here, so calls do nothing and give default values.</summary>
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }
		public void Call(string methodName, params object[] args) { }
		public T Call<T>(string methodName, params object[] args) { return default(T); }
		public void CallStatic(string methodName, params object[] args) { }
		public T CallStatic<T>(string methodName, params object[] args) { return default(T); }
		public T Get<T>(string fieldName) { return default(T); }
		public T GetStatic<T>(string fieldName) { return default(T); }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
