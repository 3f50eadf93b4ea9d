// Stand-in for Unity's Texture, Texture2D and Sprite: blank placeholders of a size.
namespace UnityEngine {
	public enum TextureFormat { RGBA32 = 4 }

	public class Texture : Object {
		internal int w, h;
		public int width { get { return w; } }
		public int height { get { return h; } }
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) { w = width; h = height; }
		public TextureFormat format { get { return TextureFormat.RGBA32; } }
		/// <summary>
		/// All zero, top level only; Unity's raw data includes mipmaps by default.
		/// </summary>
		public byte[] GetRawTextureData() { return new byte[w * h * 4]; }
	}

	public class Sprite : Object {
		internal Texture2D texture;
		internal Rect rect;
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect }; }
	}
}
