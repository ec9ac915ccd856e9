using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Metadata
{
	/// <summary>
	/// Base of the settings records: one record a type, found by its type. All of them come from
	/// one file of records, loaded once before login.
	/// </summary>
	[Serializable]
	public class Config : SerializableMetadata
	{
		public const string FileName = "metadata/config.data";

		public string name;

		private static Dictionary<Type, Config> _items = new Dictionary<Type, Config>();

		protected override void _Load(BinaryReader reader)
		{
			if (reader.ReadBoolean())
			{
				this.name = reader.ReadString();
			}
		}

		/// <summary>
		/// The error that stopped the last load, or null (MBLogin._IsMetadataHasException shows it).
		/// </summary>
		public static Exception ErrorInfo { get; private set; }

		/// <summary>
		/// The loaded record of type T, or null when the file held none.
		/// </summary>
		public static T Item<T>() where T : Config
		{
			Config config;
			_items.TryGetValue(typeof(T), out config);
			return config as T;
		}

		/// <summary>
		/// The system message entry of the given type, or null when there is none.
		/// </summary>
		public static SystemMsgConfig.SystemMsgItem GetSystemMsg(int type)
		{
			SystemMsgConfig config = Item<SystemMsgConfig>();
			if (config != null && config.items != null)
			{
				foreach (SystemMsgConfig.SystemMsgItem item in config.items)
				{
					if (item != null && item.type == type)
					{
						return item;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Reads every record of the stream; a later record of a type replaces the earlier one. An
		/// error is kept in ErrorInfo, and the records read before it stay.
		/// </summary>
		public static void Load(Stream stream)
		{
			ErrorInfo = ReadRecords<Config>(stream, delegate(Config config) { _items[config.GetType()] = config; });
		}

		/// <summary>
		/// Coroutine that downloads FileName and loads it.
		/// </summary>
		public static IEnumerator Download()
		{
			return Download(FileName, Load);
		}
	}
}
