// Stand-in for the Unity engine's object copying (Instantiate): the copy of a game object gets
// copies of its children and components; script fields the engine would save (public or
// [SerializeField], of a savable type) are copied, references into the copied tree point at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Copies game object trees for Instantiate. CloneTree copies the objects and their components
	/// and records each source-to-copy pair in the map. RemapAndActivate then copies the saved
	/// script fields, pointing any references into the tree at the copies, and refreshes the copy.
	/// </summary>
	internal static class Instancing
	{
		private const int MaxDepth = 7;

		internal static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name, false);
			go.layer = source.layer;
			go.tag = source.tag;
			go.hideFlags = source.hideFlags;
			go.m_Active = source.m_Active;
			map[source] = go;
			foreach (Component c in source.components)
			{
				if (c.destroyed) continue;
				Component copy = c.CloneFor(go);
				go.AttachComponent(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children)
				CloneTree(child.gameObject, map).transform.SetParentRaw(go.transform);
			return go;
		}

		/// <summary>Copies the scripts' saved fields into the copies, then wakes the copied tree.</summary>
		internal static void RemapAndActivate(GameObject clone, Dictionary<Object, Object> map)
		{
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Value is MonoBehaviour) CopyFields(pair.Key, pair.Value, typeof(MonoBehaviour), map, 0);
			clone.Refresh();
		}

		private static void CopyFields(object from, object to, Type stopAt, Dictionary<Object, Object> map, int depth)
		{
			for (Type t = from.GetType(); t != null && t != stopAt && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
					bool saved;
					object value = CopyValue(f.GetValue(from), map, depth, out saved);
					if (saved) f.SetValue(to, value);
				}
			}
		}

		private static object CopyValue(object value, Dictionary<Object, Object> map, int depth, out bool saved)
		{
			saved = true;
			// A null array, list or serializable-class field stays null in the copy here, while
			// Unity's serializer fills such fields with an empty value instead.
			if (value == null) return null;
			Object o = value as Object;
			if ((object)o != null)
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Type t = value.GetType();
			if (t.IsValueType || value is string) return value;
			saved = depth < MaxDepth;
			if (!saved) return null;
			Array array = value as Array;
			if (array != null && array.Rank == 1)
			{
				Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					bool ok;
					copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1, out ok), i);
				}
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value)
				{
					bool ok;
					copy.Add(CopyValue(item, map, depth + 1, out ok));
				}
				return copy;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false) && !(value is Delegate))
			{
				object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
				CopyFields(value, copy, null, map, depth + 1);
				return copy;
			}
			saved = false;
			return null;
		}

		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name, false) ?? a.GetType("UnityEngine." + name, false);
				if (t != null) return t;
			}
			return null;
		}

		internal static T[] Cast<T>(Component[] components) { return Array.ConvertAll(components, c => (T)(object)c); }
	}
}
