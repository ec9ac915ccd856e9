// Stand-in for the Unity engine's assets (Resources, AssetBundle, TextAsset), caches, system info,
// scriptable objects and the Android bridge: there are no built-in assets, so a load gives what the
// engine gives for a missing asset (null); the Android bridge does nothing.
using System;

namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path, Type systemTypeInstance) { return null; }
		public static void UnloadAsset(Object assetToUnload) { }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
	}

	/// <summary>A bundle of assets. The engine's bundle format can't be read here, so the data of a
	/// download is taken as a bundle holding one TextAsset with that data (its main asset); art
	/// asked of it is missing (null), as the engine gives for a missing asset. An empty download is
	/// the blank placeholder of art: its main asset and each asset asked of it is a blank one of
	/// the asked type (a model: an object outside the scene with an empty skinned mesh; a scriptable
	/// object: its arrays empty, as the engine loads them).</summary>
	public sealed class AssetBundle : Object
	{
		private readonly Object main;
		private bool blank;

		internal AssetBundle(Object mainAsset) { main = mainAsset; }

		internal static AssetBundle Blank(string name) { return new AssetBundle(BlankAsset(name, typeof(GameObject))) { blank = true }; }

		public Object mainAsset { get { return main; } }

		public Object Load(string name, Type type)
		{
			if (blank) return BlankAsset(name, type);
			return main.name == name && type.IsInstanceOfType(main) ? main : null;
		}

		private static Object BlankAsset(string name, Type type)
		{
			Object asset = null;
			if (type == typeof(GameObject))
			{
				GameObject model = new GameObject(name);
				FrameLoop.Objects.Remove(model);
				model.AddComponent<SkinnedMeshRenderer>();
				asset = model;
			}
			else if (typeof(ScriptableObject).IsAssignableFrom(type))
			{
				asset = (Object)Activator.CreateInstance(type);
				foreach (System.Reflection.FieldInfo field in type.GetFields())
					if (field.FieldType.IsArray) field.SetValue(asset, Array.CreateInstance(field.FieldType.GetElementType(), 0));
			}
			if (asset != null) asset.name = name;
			return asset;
		}

		public Object[] LoadAll(Type type) { return type.IsInstanceOfType(main) ? new Object[] { main } : new Object[0]; }

		public void Unload(bool unloadAllLoadedObjects) { }
	}

	/// <summary>A text or data file kept as an asset.</summary>
	public class TextAsset : Object
	{
		private readonly byte[] data;

		internal TextAsset(string name, byte[] data)
		{
			this.name = name;
			this.data = data;
		}

		public byte[] bytes { get { return data; } }
	}

	/// <summary>The engine's download cache for bundles: none are kept here, so it stays empty.</summary>
	public static class Caching
	{
		public static long spaceOccupied { get { return 0L; } }
		public static bool IsVersionCached(string url, int version) { return false; }
		public static bool CleanCache() { return true; }
	}

	public static class SystemInfo
	{
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
		public static string deviceModel { get { return Environment.MachineName; } }
		public static string deviceUniqueIdentifier { get { return Environment.MachineName + "-" + Environment.UserName; } }
	}

	public class ScriptableObject : Object
	{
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
