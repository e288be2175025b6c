namespace CraftingDead
{
	using System.Collections.Generic;

	using UnityEngine;

	/// <summary>
	/// Cuts block icons and textures out of the block atlas and keeps each one, so every tile is
	/// cut only once; tool icons are found by name.
	/// </summary>
	public class CSpriteCache : CMonoBehaviour
	{
		#region Private fields
		[SerializeField]
		[Tooltip("Block texture atlas, 16 x 16 tiles")]
		private Texture2D atlas;

		[SerializeField]
		[Tooltip("Tool icons, named as the tool prefabs")]
		private Sprite[] toolSprites;

		private readonly Dictionary<Rect, Sprite> sprites = new Dictionary<Rect, Sprite>();

		private readonly Dictionary<Rect, Texture> textures = new Dictionary<Rect, Texture>();
		#endregion

		#region Public methods
		/// <summary>
		/// The part of the atlas that pUvRect covers, in UV units (0 to 1), as a sprite.
		/// </summary>
		public Sprite GetSprite(Rect pUvRect)
		{
			Sprite sprite;
			if (!this.sprites.TryGetValue(pUvRect, out sprite))
			{
				sprite = Sprite.Create(this.atlas, this.ToPixels(pUvRect), new Vector2(0.5f, 0.5f));
				this.sprites.Add(pUvRect, sprite);
			}

			return sprite;
		}

		/// <summary>
		/// The tool icon of that name, or null.
		/// </summary>
		public Sprite GetSprite(string pName)
		{
			foreach (Sprite sprite in this.toolSprites)
			{
				if (sprite.name == pName)
				{
					return sprite;
				}
			}

			return null;
		}

		/// <summary>
		/// The part of the atlas that pUvRect covers, in UV units, copied into a texture of its own.
		/// </summary>
		public Texture GetTexture(Rect pUvRect)
		{
			Texture texture;
			if (!this.textures.TryGetValue(pUvRect, out texture))
			{
				Rect rect = this.ToPixels(pUvRect);
				Texture2D tile = new Texture2D((int) rect.width, (int) rect.height);
				tile.SetPixels(this.atlas.GetPixels((int) rect.x, (int) rect.y, (int) rect.width, (int) rect.height));
				tile.Apply();
				texture = tile;
				this.textures.Add(pUvRect, texture);
			}

			return texture;
		}
		#endregion

		#region Private methods
		private Rect ToPixels(Rect pUvRect)
		{
			return new Rect(pUvRect.x * this.atlas.width, pUvRect.y * this.atlas.height, pUvRect.width * this.atlas.width, pUvRect.height * this.atlas.height);
		}
		#endregion
	}
}
