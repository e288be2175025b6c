// Stand-in for UnityEngine rendering (Mesh, MeshFilter, renderers, Material, textures, Sprite, RenderSettings, ParticleSystem, Font): inert, headless.
namespace UnityEngine
{
	/// <summary>Vertices, triangles and uv of a mesh; nothing is drawn.</summary>
	public sealed class Mesh : Object
	{
		Vector3[] _vertices = new Vector3[0];
		Vector3 bMin, bMax;
		bool bValid;

		public Vector3[] vertices { get => _vertices; set { _vertices = value; bValid = false; } }
		public int[] triangles { get; set; } = new int[0];
		public Vector2[] uv { get; set; } = new Vector2[0];

		public void RecalculateNormals() { }

		/// <summary>Local box of the vertices (kept until they change).</summary>
		internal void GetBounds(out Vector3 min, out Vector3 max)
		{
			if (!bValid)
			{
				bMin = bMax = _vertices.Length > 0 ? _vertices[0] : Vector3.zero;
				foreach (Vector3 v in _vertices)
					for (int i = 0; i < 3; i++)
					{
						if (v[i] < bMin[i]) bMin[i] = v[i];
						if (v[i] > bMax[i]) bMax[i] = v[i];
					}
				bValid = true;
			}
			min = bMin;
			max = bMax;
		}
	}

	public sealed class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }
		/// <summary>The filter's mesh; made empty on first use.</summary>
		public Mesh mesh { get => sharedMesh ?? (sharedMesh = new Mesh()); set => sharedMesh = value; }
	}

	/// <summary>A renderer: material gives a per-renderer copy of sharedMaterial.</summary>
	public class Renderer : Component
	{
		Material own;

		public Material sharedMaterial { get; set; }
		public Material material
		{
			get
			{
				if (own == null) own = sharedMaterial = sharedMaterial == null ? new Material() : new Material(sharedMaterial);
				return own;
			}
			set { own = sharedMaterial = value; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer { }

	public class Material : Object
	{
		/// <summary>An empty material (the stand-in has no shaders).</summary>
		public Material() { }
		public Material(Material source) { color = source.color; mainTexture = source.mainTexture; }

		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }

		/// <summary>Only "_MainTex" is kept (as mainTexture).</summary>
		public void SetTexture(string name, Texture value) { if (name == "_MainTex") mainTexture = value; }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	/// <summary>A texture with its pixels.</summary>
	public sealed class Texture2D : Texture
	{
		Color[] pixels;

		public Texture2D(int width, int height) { base.width = width; base.height = height; pixels = new Color[width * height]; }

		public override int width { get => base.width; set { } }
		public override int height { get => base.height; set { } }

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			Color[] r = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				System.Array.Copy(pixels, (y + j) * width + x, r, j * blockWidth, blockWidth);
			return r;
		}
		public void SetPixels(Color[] colors) => colors.CopyTo(pixels, 0);
		public void Apply() { }
	}

	public sealed class Sprite : Object
	{
		Sprite() { }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite();
	}

	public sealed class RenderSettings : Object
	{
		public static float ambientIntensity { get; set; } = 1;
		public static float fogDensity { get; set; }
		public static Color fogColor { get; set; }
		public static Material skybox { get; set; }
	}

	public sealed class ParticleSystem : Component
	{
		public void Play() { }
		public void Stop() { }
		public void Clear() { }
	}

	public sealed class Font : Object { }

	public enum FontStyle { Bold = 1 }

	public enum TextAnchor { UpperLeft }
}
