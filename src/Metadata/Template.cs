using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Metadata
{
	/// <summary>
	/// Base of the records that stand many to a type (items, tasks, activities...), each found by
	/// its id, which is unique across all types. All of them come from one file of records, loaded
	/// once before login.
	/// </summary>
	[Serializable]
	public class Template : SerializableMetadata
	{
		public const string FileName = "metadata/template.data";

		public int id;

		public string name;

		private static Dictionary<int, Template> _items = new Dictionary<int, Template>();

		/// <summary>
		/// Fields are read in alphabetical order, as in every record: id, then name.
		/// </summary>
		protected override void _Load(BinaryReader reader)
		{
			this.id = reader.ReadInt32();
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
		/// The record with this id, or null when there is none.
		/// </summary>
		public static Template GetValue(int id)
		{
			Template template;
			_items.TryGetValue(id, out template);
			return template;
		}

		/// <summary>
		/// The record with this id when it is a T, else null.
		/// </summary>
		public static T GetValue<T>(int id) where T : Template
		{
			return GetValue(id) as T;
		}

		/// <summary>
		/// Hands the record with this id to found; returns false, and calls nothing, when there is
		/// none.
		/// </summary>
		public static bool TryGetValue(int id, Action<Template> found)
		{
			Template template = GetValue(id);
			if (template == null)
			{
				return false;
			}
			found(template);
			return true;
		}

		/// <summary>
		/// The records whose type is exactly T, in file order.
		/// </summary>
		public static List<T> Items<T>() where T : Template
		{
			List<T> items = new List<T>();
			foreach (Template template in _items.Values)
			{
				if (template.GetType() == typeof(T))
				{
					items.Add((T)template);
				}
			}
			return items;
		}

		public static Template[] ItemsArray<T>() where T : Template
		{
			return Items<T>().ToArray();
		}

		/// <summary>
		/// The records of type T and of the types derived from it, in file order.
		/// </summary>
		public static IEnumerable<T> AllItems<T>() where T : Template
		{
			foreach (Template template in _items.Values)
			{
				T item = template as T;
				if (item != null)
				{
					yield return item;
				}
			}
		}

		/// <summary>
		/// Reads every record of the stream; a later record with the same id replaces the earlier
		/// one. An error is kept in ErrorInfo, and the records read before it stay.
		/// </summary>
		public static void Load(Stream stream)
		{
			ErrorInfo = ReadRecords<Template>(stream, delegate(Template template) { _items[template.id] = template; });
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
