// Stand-in for the Unity engine's Camera: keeps its settings and does the projection math of a
// perspective camera on the Screen size; renders nothing.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public Camera()
		{
			fieldOfView = 60f;
			nearClipPlane = 0.3f;
			farClipPlane = 1000f;
			cullingMask = -1;
			rect = new Rect(0f, 0f, 1f, 1f);
		}

		public float fieldOfView { get; set; }
		public float nearClipPlane { get; set; }
		public float farClipPlane { get; set; }
		public int cullingMask { get; set; }
		public Rect rect { get; set; }
		private float m_Aspect;

		/// <summary>Width over height of the view, unless set.</summary>
		public float aspect { get { return m_Aspect > 0f ? m_Aspect : (pixelHeight > 0f ? pixelWidth / pixelHeight : 1f); } set { m_Aspect = value; } }
		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
		public float pixelWidth { get { return pixelRect.width; } }
		public float pixelHeight { get { return pixelRect.height; } }

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera c in allCameras) if (c.CompareTag("MainCamera")) return c;
				return null;
			}
		}

		public static Camera current { get { return null; } }

		public static Camera[] allCameras
		{
			get
			{
				System.Collections.Generic.List<Camera> found = new System.Collections.Generic.List<Camera>();
				foreach (GameObject go in FrameLoop.Objects)
					foreach (Camera c in go.GetComponents<Camera>())
						if (c.isActiveAndEnabled) found.Add(c);
				return found.ToArray();
			}
		}

		/// <summary>
		/// Renders nothing and always gives false, where Unity renders the six faces into the
		/// cubemap and gives true on success.
		/// </summary>
		public bool RenderToCubemap(Cubemap cubemap) { return false; }

		private Matrix4x4 projection
		{
			get { return Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane); }
		}

		/// <summary>World to camera space, which looks down -z.</summary>
		private Matrix4x4 worldToCamera { get { return Matrix4x4.Scale(new Vector3(1f, 1f, -1f)) * transform.worldToLocalMatrix; } }

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 cam = worldToCamera.MultiplyPoint3x4(position);
			Vector3 clip = projection.MultiplyPoint(cam);
			return new Vector3((clip.x + 1f) * 0.5f, (clip.y + 1f) * 0.5f, -cam.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Vector3 clip = new Vector3(position.x * 2f - 1f, position.y * 2f - 1f, 0f);
			Vector3 onNear = projection.inverse.MultiplyPoint(new Vector3(clip.x, clip.y, -1f));
			Vector3 cam = onNear * (position.z / -onNear.z);
			return worldToCamera.inverse.MultiplyPoint3x4(cam);
		}

		public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }

		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			Rect r = pixelRect;
			return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			Rect r = pixelRect;
			return new Vector3(r.width > 0f ? (position.x - r.x) / r.width : 0f, r.height > 0f ? (position.y - r.y) / r.height : 0f, position.z);
		}

		public Ray ViewportPointToRay(Vector3 position)
		{
			Vector3 near = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			Vector3 far = ViewportToWorldPoint(new Vector3(position.x, position.y, farClipPlane));
			return new Ray(near, far - near);
		}

		public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }
	}
}
