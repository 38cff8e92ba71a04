// Stand-in for Unity (UnityEngine): textures, with real pixel storage (no GPU: Apply has nothing to upload).
using System;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		Color[] pixels;		// row by row from the bottom: x + y * width; made on first use

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		Color[] Pixels { get { return pixels ?? (pixels = new Color[width * height]); } }

		/// <summary>Coordinates out of range are clamped to the edge.</summary>
		public Color GetPixel(int x, int y)
		{
			x = Math.Max(0, Math.Min(width - 1, x));
			y = Math.Max(0, Math.Min(height - 1, y));
			return Pixels[x + y * width];
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && x < width && y >= 0 && y < height) Pixels[x + y * width] = color;
		}

		public Color[] GetPixels(int miplevel)
		{
			return (Color[])Pixels.Clone();
		}

		public void SetPixels(Color[] colors)
		{
			if (colors.Length != width * height) throw new ArgumentException("SetPixels: " + colors.Length + " colours for a " + width + "x" + height + " texture");
			Array.Copy(colors, Pixels, colors.Length);
		}

		public void Apply()
		{
		}
	}
}
