// Stand-in for the Unity engine's rendering parts: renderers, materials, shaders, meshes, lights
// and render settings are blank placeholders that keep their fields; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// This enum has no members, unlike Unity's, which names Linear, Exponential and
	/// ExponentialSquared, so fog modes can only be given here as cast numbers.
	/// </summary>
	public enum FogMode
	{
	}

	/// <summary>
	/// Find here gives a new shader for any name, unlike Unity, which gives null for a shader it
	/// cannot find.
	/// </summary>
	public class Shader : Object
	{
		/// <summary>A shader by name (a placeholder that keeps the name).</summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

		public Material(Shader shader) { this.shader = shader; color = Color.white; }
		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
			renderQueue = source.renderQueue;
			properties = new Dictionary<string, object>(source.properties);
		}

		internal override Object InstantiateCopy() { return new Material(this); }

		public Shader shader { get; set; }
		public Color color { get; set; }
		public Texture mainTexture { get; set; }
		public int renderQueue { get; set; }

		public bool HasProperty(string propertyName) { return properties.ContainsKey(propertyName); }
		public void SetColor(string propertyName, Color color) { properties[propertyName] = color; }
		public Color GetColor(string propertyName) { object v; return properties.TryGetValue(propertyName, out v) ? (Color)v : Color.clear; }
		public void SetFloat(string propertyName, float value) { properties[propertyName] = value; }
		public float GetFloat(string propertyName) { object v; return properties.TryGetValue(propertyName, out v) ? (float)v : 0f; }
		public void SetTexture(string propertyName, Texture texture) { properties[propertyName] = texture; }
	}

	public class Renderer : Component
	{
		private Material[] m_Materials = new Material[0];
		private bool m_Instanced;
		private bool m_Enabled = true;

		internal override Component CloneFor(GameObject owner)
		{
			Renderer copy = (Renderer)base.CloneFor(owner);
			copy.m_Materials = (Material[])m_Materials.Clone();
			return copy;
		}

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		/// <summary>
		/// This gives a box of zero size at the transform's position, unlike Unity, which gives the
		/// world-space box around the drawn geometry.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set { if (m_Materials.Length > 0) m_Materials[0] = value; else m_Materials = new Material[] { value }; m_Instanced = false; }
		}

		public Material[] sharedMaterials { get { return (Material[])m_Materials.Clone(); } set { m_Materials = value != null ? (Material[])value.Clone() : new Material[0]; m_Instanced = false; } }

		/// <summary>This renderer's own copy of its first material (made on first use, as the engine does).</summary>
		public Material material
		{
			get { Material[] own = materials; return own.Length > 0 ? own[0] : null; }
			set { sharedMaterial = value; m_Instanced = true; }
		}

		public Material[] materials
		{
			get
			{
				if (!m_Instanced)
					for (int i = 0; i < m_Materials.Length; i++)
						if (m_Materials[i] != null) m_Materials[i] = new Material(m_Materials[i]) { name = m_Materials[i].name + " (Instance)" };
				m_Instanced = true;
				return (Material[])m_Materials.Clone();
			}
			set { sharedMaterials = value; m_Instanced = true; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
		private Transform[] m_Bones = new Transform[0];

		/// <summary>The bones the mesh is skinned to; none, as the engine gives, until set.</summary>
		public Transform[] bones { get { return m_Bones; } set { m_Bones = value; } }
		public bool updateWhenOffscreen { get; set; }
	}

	public class TrailRenderer : Renderer
	{
		public float time { get; set; }
	}

	public class LineRenderer : Renderer
	{
		/// <summary>
		/// These calls ignore their arguments and keep nothing, unlike Unity, which stores the
		/// vertex count, positions and widths.
		/// </summary>
		public void SetVertexCount(int count) { }
		public void SetPosition(int index, Vector3 position) { }
		public void SetWidth(float start, float end) { }
	}

	/// <summary>Geometry kept as given; nothing is drawn.</summary>
	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; }
		public Vector2[] uv { get; set; }
		public int[] triangles { get; set; }
		public Vector3[] normals { get; set; }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
	}

	public class Light : Behaviour
	{
		public Color color { get; set; }
		public float intensity { get; set; }
	}

	public static class RenderSettings
	{
		public static bool fog { get; set; }
		public static FogMode fogMode { get; set; }
		public static Color fogColor { get; set; }
		public static float fogDensity { get; set; }
		public static float fogStartDistance { get; set; }
		public static float fogEndDistance { get; set; }
		public static Color ambientLight { get; set; }
		public static Material skybox { get; set; }
	}

	public static class Graphics
	{
		public static void DrawTexture(Rect screenRect, Texture texture, int leftBorder, int rightBorder, int topBorder, int bottomBorder) { }
	}
}
