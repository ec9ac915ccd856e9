// Stand-in for the Unity engine's GameObject: a named node of components with an active flag,
// found by name or tag, messaged by method name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Builds a tree of named, tagged objects that hold components and are registered with
	/// FrameLoop, so that the frame loop and the static finders see them; AddComponent adds any
	/// required components first and then refreshes the new one, component lookups skip destroyed
	/// components, and messages reach behaviours through Messages, which logs an error when
	/// RequireReceiver finds no receiver.
	/// </summary>
	public enum PrimitiveType
	{
		Sphere,
		Cube
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool m_Active = true;
		private Transform m_Transform;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, true) { }

		public GameObject(string name, params Type[] components) : this(name, true)
		{
			foreach (Type t in components) AddComponent(t);
		}

		internal GameObject(string name, bool withTransform)
		{
			this.name = name;
			tag = "Untagged";
			if (withTransform) AttachComponent(new Transform());
			FrameLoop.Objects.Add(this);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		public int layer { get; set; }
		/// <summary>
		/// Any string is accepted as a tag here, unlike Unity, which throws when a tag is set that
		/// is not defined in its tag list.
		/// </summary>
		public string tag { get; set; }
		public bool activeSelf { get { return m_Active; } }

		public bool activeInHierarchy
		{
			get { return m_Active && !destroyed && (m_Transform == null || m_Transform.parent == null || m_Transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>Old engine flag: reads activeInHierarchy, sets activeSelf.</summary>
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (m_Active == value) return;
			m_Active = value;
			Refresh();
		}

		public void SetActiveRecursively(bool state)
		{
			m_Active = state;
			foreach (Transform child in m_Transform.children.ToArray()) child.gameObject.SetActiveRecursively(state);
			Refresh();
		}

		/// <summary>Internal: brings the behaviours of this subtree in line with the active and enabled flags.</summary>
		internal void Refresh()
		{
			foreach (Component c in components.ToArray()) c.Refresh();
			if (m_Transform != null)
				foreach (Transform child in m_Transform.children.ToArray()) child.gameObject.Refresh();
		}

		internal void AttachComponent(Component c)
		{
			c.m_GameObject = this;
			components.Add(c);
			if (c is Transform && m_Transform == null) m_Transform = (Transform)c;
			if (c is MonoBehaviour) FrameLoop.Behaviours.Add((MonoBehaviour)c);
			if (c is Animation) FrameLoop.Ticked.Add(c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.required) == null) AddComponent(r.required);
			Component c = (Component)Activator.CreateInstance(componentType, true);
			AttachComponent(c);
			c.Refresh();
			return c;
		}

		public Component AddComponent(string className)
		{
			Type t = Instancing.FindType(className);
			return t != null ? AddComponent(t) : null;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				if (c.GetType().Name == type && !c.destroyed) return c;
			return null;
		}

		public T[] GetComponents<T>() { return Instancing.Cast<T>(GetComponents(typeof(T))); }

		public Component[] GetComponents(Type type)
		{
			List<Component> found = new List<Component>();
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) found.Add(c);
			return found.ToArray();
		}

		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }

		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			Component[] all = GetComponentsInChildren(type, includeInactive);
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Instancing.Cast<T>(GetComponentsInChildren(typeof(T), includeInactive)); }

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			CollectInChildren(type, includeInactive, found);
			return found.ToArray();
		}

		private void CollectInChildren(Type type, bool includeInactive, List<Component> found)
		{
			if (!includeInactive && !activeInHierarchy) return;
			found.AddRange(GetComponents(type));
			foreach (Transform child in m_Transform.children) child.gameObject.CollectInChildren(type, includeInactive, found);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Messages.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + ": no receiver on " + name);
		}

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			if (!Broadcast(methodName, parameter) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + ": no receiver under " + name);
		}

		private bool Broadcast(string methodName, object parameter)
		{
			if (!activeInHierarchy) return false;
			bool received = Messages.Send(this, methodName, parameter);
			foreach (Transform child in m_Transform.children.ToArray()) received |= child.gameObject.Broadcast(methodName, parameter);
			return received;
		}

		/// <summary>An active object by name, or by path from the root when the name holds '/'.</summary>
		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			bool fromRoot = name[0] == '/';
			string path = fromRoot ? name.Substring(1) : name;
			int slash = path.IndexOf('/');
			foreach (GameObject go in FrameLoop.Objects.ToArray())
			{
				if (!go.activeInHierarchy || go.destroyed) continue;
				if (slash < 0)
				{
					if (go.name == path && (!fromRoot || go.transform.parent == null)) return go;
				}
				else if (go.transform.parent == null && go.name == path.Substring(0, slash))
				{
					Transform t = go.transform.Find(path.Substring(slash + 1));
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				else if (!fromRoot)
				{
					Transform t = go.transform.Find(path);
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws
		/// for such a tag.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return FrameLoop.Objects.FindAll(go => go.tag == tag && go.activeInHierarchy && !go.destroyed).ToArray();
		}

		/// <summary>
		/// Only Sphere and Cube exist in this stub's PrimitiveType, while Unity also makes
		/// capsules, cylinders, planes and quads.
		/// </summary>
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject go = new GameObject(type.ToString());
			go.AddComponent<MeshFilter>().mesh = new Mesh { name = type.ToString() };
			go.AddComponent<MeshRenderer>();
			if (type == PrimitiveType.Sphere) go.AddComponent<SphereCollider>();
			else if (type == PrimitiveType.Cube) go.AddComponent<BoxCollider>();
			return go;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
	}
}
