// Stand-in for the Unity engine's script messaging: methods found by name on a behaviour's class
// (any access level), called as the engine calls them; exceptions are logged and the loop goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		private static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> cache = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

		/// <summary>The most derived method of that name taking no or one argument (no argument preferred).</summary>
		internal static MethodInfo Find(Type type, string name)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
			MethodInfo found;
			lock (cache)
			{
				if (cache.TryGetValue(key, out found)) return found;
			}
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					int n = m.GetParameters().Length;
					if (n == 0) { found = m; break; }
					if (n == 1 && found == null) found = m;
				}
			}
			lock (cache) cache[key] = found;
			return found;
		}

		internal static object Call(MonoBehaviour target, string name) { return Call(target, name, null); }

		internal static object Call(MonoBehaviour target, string name, object arg)
		{
			MethodInfo m = Find(target.GetType(), name);
			return m != null ? Invoke(target, m, arg) : null;
		}

		internal static object Invoke(object target, MethodInfo m, object arg)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				args = new object[] { arg == null && pt.IsValueType ? Activator.CreateInstance(pt) : arg };
			}
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			catch (ArgumentException e)
			{
				Debug.LogException(e);
			}
			return null;
		}

		/// <summary>Calls the method on every behaviour of the object, one that returns an IEnumerator
		/// started as a coroutine of that behaviour; false when none has it.</summary>
		internal static bool Send(GameObject go, string name, object value)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null) continue;
				MethodInfo m = Find(b.GetType(), name);
				if (m == null) continue;
				received = true;
				IEnumerator routine = Invoke(b, m, value) as IEnumerator;
				if (routine != null) b.StartCoroutine(routine);
			}
			return received;
		}
	}
}
