// Stand-in for the Unity engine's Bounds, Ray, Plane and RaycastHit (geometry values; physics hits nothing).
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Bounds : IEquatable<Bounds>
	{
		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }

		public Vector3 center { get; set; }
		public Vector3 extents { get; set; }
		public Vector3 size { get { return extents * 2f; } set { extents = value * 0.5f; } }
		public Vector3 min { get { return center - extents; } set { SetMinMax(value, max); } }
		public Vector3 max { get { return center + extents; } set { SetMinMax(min, value); } }

		public void SetMinMax(Vector3 min, Vector3 max) { extents = (max - min) * 0.5f; center = min + extents; }
		public void Encapsulate(Vector3 point) { SetMinMax(Vector3.Min(min, point), Vector3.Max(max, point)); }

		public static bool operator ==(Bounds a, Bounds b) { return a.center == b.center && a.extents == b.extents; }
		public static bool operator !=(Bounds a, Bounds b) { return !(a == b); }

		public bool Equals(Bounds other) { return center.Equals(other.center) && extents.Equals(other.extents); }
		public override bool Equals(object other) { return other is Bounds && Equals((Bounds)other); }
		public override int GetHashCode() { return HashCode.Combine(center, extents); }
		/// <summary>
		/// The wording differs from Unity's, which writes Center: and Extents: labels.
		/// </summary>
		public override string ToString() { return "center " + center + ", extents " + extents; }
	}

	public struct Ray
	{
		private Vector3 dir;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; dir = direction.normalized; }

		public Vector3 origin { get; set; }
		/// <summary>Always of length 1.</summary>
		public Vector3 direction { get { return dir; } set { dir = value.normalized; } }

		public Vector3 GetPoint(float distance) { return origin + dir * distance; }

		public override string ToString() { return "from " + origin + " towards " + dir; }
	}

	public struct Plane
	{
		private readonly Vector3 normal;
		private readonly Vector3 point;

		public Plane(Vector3 inNormal, Vector3 inPoint) { normal = inNormal.normalized; point = inPoint; }

		/// <summary>How far along the ray the plane is; true when the ray meets it ahead of its origin.</summary>
		public bool Raycast(Ray ray, out float enter)
		{
			float towards = Vector3.Dot(ray.direction, normal);
			enter = towards == 0f ? 0f : Vector3.Dot(point - ray.origin, normal) / towards;
			return enter > 0f;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public float distance { get; set; }
		public Collider collider { get; set; }
		/// <summary>
		/// This stub always gives the collider's transform, where Unity gives the transform of the
		/// attached Rigidbody when there is one.
		/// </summary>
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}
}
