// Stand-in for UnityEngine.Texture and Texture2D: a texture keeps its size and pixels; nothing is uploaded.
namespace UnityEngine
{
    public class Texture : Object
    {
        internal int m_Width;
        internal int m_Height;

        public int width
        {
            get { return m_Width; }
        }

        public int height
        {
            get { return m_Height; }
        }
    }

    public sealed class Texture2D : Texture
    {
        private Color[] m_Pixels;

        // A blank placeholder texture (missing art) has no pixels.
        private Texture2D() : this(0, 0)
        {
        }

        public Texture2D(int width, int height)
        {
            m_Width = width;
            m_Height = height;
            m_Pixels = new Color[width * height];
        }

        private bool Inside(int x, int y)
        {
            return x >= 0 && y >= 0 && x < m_Width && y < m_Height;
        }

        private Color GetPixel(int x, int y)
        {
            return Inside(x, y) ? m_Pixels[y * m_Width + x] : Color.clear;
        }

        private void SetPixel(int x, int y, Color color)
        {
            if (Inside(x, y))
            {
                m_Pixels[y * m_Width + x] = color;
            }
        }

        // Rows from the bottom, as in Unity; pixels outside the texture read as clear.
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            Color[] block = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
            {
                for (int i = 0; i < blockWidth; i++)
                {
                    block[j * blockWidth + i] = GetPixel(x + i, y + j);
                }
            }
            return block;
        }

        // Pixels that fall outside the texture are left out.
        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            for (int j = 0; j < blockHeight; j++)
            {
                for (int i = 0; i < blockWidth; i++)
                {
                    int k = j * blockWidth + i;
                    if (k < colors.Length)
                    {
                        SetPixel(x + i, y + j, colors[k]);
                    }
                }
            }
        }

        public void Apply()
        {
        }
    }
}
