// Stands in for the Unity engine: record-only rendering parts (renderers, materials, textures, sprites, projectors).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		internal Material() { }
		public Material(Material source) { color = source.color; mainTexture = source.mainTexture; textures = new Dictionary<string, Texture>(source.textures); name = source.name; }
		public void SetTexture(string name, Texture t) { if (name == "_MainTex") mainTexture = t; else textures[name] = t; }
		public Texture GetTexture(string name) { return name == "_MainTex" ? mainTexture : textures.TryGetValue(name, out Texture t) ? t : null; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		public int lightmapIndex = -1;
		[System.NonSerialized] bool own;
		// The renderer's own copy of its shared material, made on first use as in Unity.
		public Material material
		{
			get { if (!own) { sharedMaterial = sharedMaterial != null ? new Material(sharedMaterial) : new Material(); own = true; } return sharedMaterial; }
			set { sharedMaterial = value; own = true; }
		}
		public Material[] materials { get { return new[] { material }; } set { sharedMaterial = value.Length > 0 ? value[0] : null; } }
	}
	public class MeshRenderer : Renderer { }

	public class Projector : Behaviour { public Material material; }

	public class LightmapData { public Texture2D lightmapFar, lightmapNear; }
	public static class LightmapSettings { public static LightmapData[] lightmaps = new LightmapData[0]; }

	public class Texture : Object
	{
		public int width, height;
	}

	// Keeps the bytes it was given; LoadImage reads the size from a PNG or JPEG header.
	public class Texture2D : Texture
	{
		public byte[] bytes;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public bool LoadImage(byte[] data)
		{
			if (!ImageSize(data, out int w, out int h)) { width = height = 8; bytes = null; return false; }
			width = w; height = h; bytes = (byte[])data.Clone();
			return true;
		}
		// The image it was loaded from (no re-encoding here).
		public byte[] EncodeToPNG() { return bytes; }
		public byte[] EncodeToJPG(int quality = 75) { return bytes; }
		public void Apply() { }

		static bool ImageSize(byte[] d, out int w, out int h)
		{
			w = h = 0;
			if (d == null || d.Length < 24) return false;
			if (d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
			{
				w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19]; h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
				return w > 0 && h > 0;
			}
			if (d[0] == 0xFF && d[1] == 0xD8)
				for (int i = 2; i + 9 < d.Length && d[i] == 0xFF; i += 2 + ((d[i + 2] << 8) | d[i + 3]))
				{
					int m = d[i + 1];
					if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC) { h = (d[i + 5] << 8) | d[i + 6]; w = (d[i + 7] << 8) | d[i + 8]; return w > 0 && h > 0; }
				}
			return false;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect }; }
	}
}
