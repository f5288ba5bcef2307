// Stands in for the Unity engine: record-only rendering parts (renderers, materials, textures, sprites, projectors).

namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		Material shared;
		[System.NonSerialized] bool own;
		// The renderer's own copy of the material it shares with its original, made on first use as in Unity.
		public Material material
		{
			get { if (!own) { Material m = new Material(); if (shared != null) m.color = shared.color; shared = m; own = true; } return shared; }
			set { shared = value; own = true; }
		}
	}
	public class MeshRenderer : Renderer { }

	public class Projector : Behaviour { public Material material; }

	public class LightmapData { public Texture2D lightmapFar, lightmapNear; }
	public static class LightmapSettings { public static LightmapData[] lightmaps = new LightmapData[0]; }

	public class Texture : Object { }

	// Keeps the bytes it was given when they start as a PNG or JPEG does.
	public class Texture2D : Texture
	{
		byte[] bytes;
		public Texture2D(int width, int height) { }
		public bool LoadImage(byte[] data)
		{
			bool image = data != null && data.Length > 3 && (data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G' || data[0] == 0xFF && data[1] == 0xD8);
			bytes = image ? (byte[])data.Clone() : null;
			return image;
		}
		// The image it was loaded from (no re-encoding here).
		public byte[] EncodeToJPG(int quality = 75) { return bytes; }
	}

	public class Sprite : Object { }
}
