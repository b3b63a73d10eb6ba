// Stand-in for Unity's UnityEngine.Texture, Texture2D and Sprite (the engine is not available here).
// Texture2D keeps real pixels (row by row from the bottom-left, as in Unity); a new one is all
// (0, 0, 0, 0). Apply does nothing (there is no GPU).
using System;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int anisoLevel { get; set; } = 1;
    }

    public class Texture2D : Texture
    {
        private readonly Color[] pixels;
        private readonly int w;
        private readonly int h;

        public Texture2D(int width, int height)
        {
            w = Math.Max(0, width);
            h = Math.Max(0, height);
            pixels = new Color[w * h];
        }

        /// <summary>The block's pixels row by row; throws when the block leaves the texture (as Unity).</summary>
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            if (x < 0 || y < 0 || blockWidth < 0 || blockHeight < 0 || x + blockWidth > w || y + blockHeight > h)
                throw new ArgumentException("Texture rectangle is out of bounds");
            Color[] result = new Color[blockWidth * blockHeight];
            for (int row = 0; row < blockHeight; row++)
                Array.Copy(pixels, (y + row) * w + x, result, row * blockWidth, blockWidth);
            return result;
        }

        /// <summary>The array must hold width * height colours (Unity throws too).</summary>
        public void SetPixels(Color[] colors)
        {
            if (colors == null || colors.Length != pixels.Length)
                throw new ArgumentException("Array size must be width * height");
            Array.Copy(colors, pixels, pixels.Length);
        }

        public void Apply() { }
    }

    public class Sprite : Object
    {
    }
}
