// Stand-in for the Unity engine's Object: base of every engine object, "null" once destroyed,
// Destroy at the end of the frame, Instantiate as a copy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Flags]
	public enum HideFlags
	{
		HideInHierarchy = 1
	}

	public class Object
	{
		private static int lastInstanceId;

		private int instanceId = System.Threading.Interlocked.Increment(ref lastInstanceId);
		private string m_Name = string.Empty;
		internal bool destroyed;
		internal bool keptOnLoad;

		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		public HideFlags hideFlags { get; set; }

		public int GetInstanceID() { return instanceId; }

		/// <summary>A shallow copy with its own instance id, not destroyed.</summary>
		internal Object CopyShallow()
		{
			Object copy = (Object)MemberwiseClone();
			copy.instanceId = System.Threading.Interlocked.Increment(ref lastInstanceId);
			copy.destroyed = false;
			copy.keptOnLoad = false;
			return copy;
		}

		/// <summary>Engine objects (not game objects or components) are copied field by field.</summary>
		internal virtual Object InstantiateCopy() { return CopyShallow(); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if ((object)obj != null) FrameLoop.ScheduleDestroy(obj, t);
		}

		public static void DestroyObject(Object obj) { Destroy(obj, 0f); }

		public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }

		/// <summary>
		/// allowDestroyingAssets is ignored here, so any object goes to FrameLoop.DestroyNow; Unity
		/// will not destroy an asset unless it is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			if ((object)obj != null) FrameLoop.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			if (target == null) return;
			GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
			(go ?? target).keptOnLoad = true;
		}

		/// <summary>Internal: destroyed objects compare equal to null.</summary>
		internal virtual void MarkDestroyed() { destroyed = true; }

		public static Object Instantiate(Object original) { return Instantiate(original, false, Vector3.zero, Quaternion.identity); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Instantiate(original, true, position, rotation); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		private static Object Instantiate(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (original == null) throw new ArgumentException("Instantiate of null");
			GameObject source = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (source == null)
			{
				Object copy = original.InstantiateCopy();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = Instancing.CloneTree(source, map);
			clone.name = source.name + "(Clone)";
			if (place)
			{
				clone.transform.position = position;
				clone.transform.rotation = rotation;
			}
			Instancing.RemapAndActivate(clone, map);
			return map[original];
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in FrameLoop.Objects)
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c) && !c.destroyed) found.Add(c);
			}
			return found.ToArray();
		}

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = (object)x == null || x.destroyed, yNull = (object)y == null || y.destroyed;
			if (xNull || yNull) return xNull && yNull;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public static implicit operator bool(Object exists) { return exists != null; }

		public override bool Equals(object other)
		{
			Object o = other as Object;
			if (other != null && (object)o == null) return false;
			return this == o;
		}

		public override int GetHashCode() { return instanceId; }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
	}
}
