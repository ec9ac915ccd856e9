// Stand-in for the Unity engine's textures: blank placeholders of the given size; nothing is drawn.
namespace UnityEngine
{
	public enum TextureFormat
	{
		ARGB32
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>Decoding pictures is the engine's: the texture stays blank; true when there was data.</summary>
		public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
	}

	public class Cubemap : Texture
	{
		public Cubemap(int size, TextureFormat format, bool mipmap) { width = size; height = size; }
	}
}
