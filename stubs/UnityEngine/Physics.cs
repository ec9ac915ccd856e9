// Stand-in for the Unity engine's physics: colliders and rigidbodies keep their settings; there
// is no simulation and casts hit nothing.
namespace UnityEngine
{
	public enum ForceMode
	{
		Acceleration,
		Impulse
	}

	public class Collider : Component
	{
		private bool m_Enabled = true;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public bool isTrigger { get; set; }
		public PhysicMaterial material { get; set; }
		/// <summary>
		/// This is always a zero-size box at the transform's position here; in Unity it encloses
		/// the collider's shape in world space.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public BoxCollider() { size = Vector3.one; }

		public Vector3 center { get; set; }
		public Vector3 size { get; set; }
	}

	public class SphereCollider : Collider
	{
		public SphereCollider() { radius = 0.5f; }

		public float radius { get; set; }
	}

	public class Rigidbody : Component
	{
		public Rigidbody() { useGravity = true; }

		public Vector3 velocity { get; set; }
		public bool useGravity { get; set; }
		public bool isKinematic { get; set; }
		public bool useConeFriction { get; set; }

		/// <summary>
		/// This does nothing here, unlike Unity, which changes the body's velocity on the physics
		/// step.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode) { }
	}

	public class PhysicMaterial : Object
	{
	}

	public class Collision
	{
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = new RaycastHit(); return false; }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) { hitInfo = new RaycastHit(); return false; }
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask) { hitInfo = new RaycastHit(); return false; }
		public static bool CapsuleCast(Vector3 point1, Vector3 point2, float radius, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) { hitInfo = new RaycastHit(); return false; }
	}

	public struct LayerMask
	{
		private static readonly System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string> { "Default" };

		private int m_Mask;

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int intVal) { LayerMask m = new LayerMask(); m.m_Mask = intVal; return m; }

		/// <summary>The project's layers are editor settings, not here: layer 0 is "Default" and a new name takes the next free layer (up to 31).</summary>
		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName)) return -1;
			int i = names.IndexOf(layerName);
			if (i >= 0) return i;
			if (names.Count >= 32) return -1;
			// In Unity an undefined name gives -1 instead.
			names.Add(layerName);
			return names.Count - 1;
		}

		public static string LayerToName(int layer) { return layer >= 0 && layer < names.Count ? names[layer] : string.Empty; }
	}
}
