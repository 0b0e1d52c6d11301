// Stand-in of the Unity engine: art assets (textures, sprites, materials, shaders, fonts, meshes, sounds) held in memory.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		internal int m_Width, m_Height;
		public virtual int width { get { return m_Width; } set { m_Width = value; } }
		public virtual int height { get { return m_Height; } set { m_Height = value; } }
	}

	public class Texture2D : Texture
	{
		Color[] m_Pixels;

		internal Texture2D() : this(4, 4) { }
		public Texture2D(int width, int height) { m_Width = width; m_Height = height; m_Pixels = new Color[width * height]; }

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			Color[] block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++) block[j * blockWidth + i] = m_Pixels[(y + j) * m_Width + x + i];
			return block;
		}
		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++) m_Pixels[(y + j) * m_Width + x + i] = colors[j * blockWidth + i];
		}
		// nothing to upload to: the pixels already live in memory
		public void Apply() { }
		internal override Object CloneAsset() { Texture2D t = (Texture2D)base.CloneAsset(); t.m_Pixels = (Color[])m_Pixels.Clone(); return t; }
	}

	public class RenderTexture : Texture
	{
		public int depth;
		internal RenderTexture() : this(256, 256, 24) { }
		public RenderTexture(int width, int height, int depth) { m_Width = width; m_Height = height; this.depth = depth; }
	}

	public sealed class Sprite : Object
	{
		Texture2D m_Texture;
		Rect m_Rect;
		public Vector2 pivot;

		internal Sprite() { }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { m_Texture = texture, m_Rect = rect, pivot = pivot, name = texture != null ? texture.name : "" };
		}
		// a sprite loaded as a placeholder gets a blank texture of its own name
		public Texture2D texture
		{
			get
			{
				if ((object)m_Texture == null) { m_Texture = new Texture2D(); m_Texture.name = name; }
				return m_Texture;
			}
		}
		public Rect rect
		{
			get
			{
				if (m_Rect.width == 0 && m_Rect.height == 0) m_Rect = new Rect(0, 0, texture.width, texture.height);
				return m_Rect;
			}
		}
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

		public Shader() { }
		// every shader name resolves: the stand-in has no shader files to miss
		public static Shader Find(string name)
		{
			// Unity returns null for a name it cannot find.
			Shader s;
			if (!s_Shaders.TryGetValue(name, out s)) s_Shaders[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Material : Object
	{
		Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		public Shader shader;

		internal Material() { }
		public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			m_Colors = new Dictionary<string, Color>(source.m_Colors);
			m_Floats = new Dictionary<string, float>(source.m_Floats);
		}
		public void SetColor(string propertyName, Color value) { m_Colors[propertyName] = value; }
		public Color GetColor(string propertyName) { Color c; return m_Colors.TryGetValue(propertyName, out c) ? c : new Color(1, 1, 1, 1); }
		public void SetFloat(string propertyName, float value) { m_Floats[propertyName] = value; }
		public float GetFloat(string propertyName) { float f; return m_Floats.TryGetValue(propertyName, out f) ? f : 0f; }
		internal override Object CloneAsset() { return new Material(this); }
	}

	public sealed class Font : Object { }
	public sealed class Mesh : Object { }
	public sealed class AudioClip : Object { }
}
