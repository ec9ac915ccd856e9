// Stand-in for the Unity engine's PlayerPrefs: typed key/value settings kept in a file under
// FrameLoop.DataRoot (one "type key value" line each, key and value escaped), written on each change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private static Dictionary<string, object> values;

		private static string FilePath { get { return Path.Combine(FrameLoop.DataRoot, "PlayerPrefs.txt"); } }

		private static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (!File.Exists(FilePath)) return values;
				foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
				{
					string[] p = line.Split(' ');
					if (p.Length != 3) continue;
					string key = Uri.UnescapeDataString(p[1]), value = Uri.UnescapeDataString(p[2]);
					if (p[0] == "i") values[key] = int.Parse(value, CultureInfo.InvariantCulture);
					else if (p[0] == "f") values[key] = float.Parse(value, CultureInfo.InvariantCulture);
					else values[key] = value;
				}
				return values;
			}
		}

		private static void Set(string key, object value)
		{
			Values[key] = value;
			// Each change rewrites the whole file here; Unity writes only on Save or when the
			// application quits.
			Save();
		}

		private static T Get<T>(string key, T defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static void SetString(string key, string value) { Set(key, value ?? string.Empty); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> kv in Values)
			{
				string type = kv.Value is int ? "i" : (kv.Value is float ? "f" : "s");
				string value = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				lines.Add(type + " " + Uri.EscapeDataString(kv.Key) + " " + Uri.EscapeDataString(value));
			}
			Directory.CreateDirectory(FrameLoop.DataRoot);
			File.WriteAllLines(FilePath, lines.ToArray(), Encoding.UTF8);
		}

		/// <summary>Internal: forgets what was read, so the next use reads the file (again).</summary>
		internal static void Unload() { values = null; }
	}
}
