// Stand-in for the Unity engine API (UnityEngine): Texture, Texture2D (real RGBA pixels, PNG encoding), TextureFormat, Sprite, Material.
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4
    }

    public class Texture : Object
    {
        protected int m_Width;
        protected int m_Height;

        public virtual int width { get { return m_Width; } set { m_Width = value; } }
        public virtual int height { get { return m_Height; } set { m_Height = value; } }
    }

    // Pixels are stored row by row from the bottom row up (y = 0 is the bottom), as Unity does.
    // Coordinates outside the texture repeat (the default wrap mode).
    public class Texture2D : Texture
    {
        // host: what the screen shows; ReadPixels copies from it (null reads as black).
        public static Texture2D hostFramebuffer;

        Color[] m_Pixels;
        TextureFormat m_Format;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        /// <summary>
        /// The mipmap argument is ignored and no mip levels are kept. Unity builds a mip chain when
        /// it is true.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            m_Format = format;
            Resize(width, height);
        }

        public bool Resize(int width, int height)
        {
            m_Width = width;
            m_Height = height;
            m_Pixels = new Color[width * height];
            // New texture memory reads as Unity's default grey.
            Color fill = new Color(205f / 255f, 205f / 255f, 205f / 255f, 205f / 255f);
            for (int i = 0; i < m_Pixels.Length; i++)
                m_Pixels[i] = Fix(fill);
            return true;
        }

        Color Fix(Color c)
        {
            if (m_Format == TextureFormat.RGB24) c.a = 1f;
            return c;
        }

        int Index(int x, int y)
        {
            x %= m_Width;
            if (x < 0) x += m_Width;
            y %= m_Height;
            if (y < 0) y += m_Height;
            return y * m_Width + x;
        }

        public Color GetPixel(int x, int y)
        {
            if (m_Pixels.Length == 0) return Color.black;
            return m_Pixels[Index(x, y)];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (m_Pixels.Length == 0) return;
            m_Pixels[Index(x, y)] = Fix(color);
        }

        public Color[] GetPixels() { return (Color[])m_Pixels.Clone(); }

        public void SetPixels(Color[] colors)
        {
            for (int i = 0; i < m_Pixels.Length && i < colors.Length; i++)
                m_Pixels[i] = Fix(colors[i]);
        }

        /// <summary>
        /// Does nothing, because pixels live only in this array. In Unity, Apply uploads SetPixel
        /// and SetPixels changes to the GPU.
        /// </summary>
        public void Apply() { }

        // Copies the screen rectangle `source` (bottom-left origin) to (destX, destY) of this texture.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            // Reads from hostFramebuffer, where Unity reads the active render target. Source
            // pixels outside the framebuffer come out black.
            Texture2D fb = hostFramebuffer;
            int sx = (int)source.x, sy = (int)source.y;
            for (int y = 0; y < (int)source.height; y++)
            {
                for (int x = 0; x < (int)source.width; x++)
                {
                    int tx = destX + x, ty = destY + y;
                    if (tx < 0 || ty < 0 || tx >= m_Width || ty >= m_Height) continue;
                    int fx = sx + x, fy = sy + y;
                    Color c = Color.black;
                    if (fb != null && fx >= 0 && fy >= 0 && fx < fb.width && fy < fb.height)
                        c = fb.GetPixel(fx, fy);
                    m_Pixels[ty * m_Width + tx] = Fix(c);
                }
            }
        }

        public byte[] EncodeToPNG()
        {
            bool alpha = m_Format != TextureFormat.RGB24;
            int bpp = alpha ? 4 : 3;
            byte[] raw = new byte[m_Height * (1 + m_Width * bpp)];
            int p = 0;
            for (int y = m_Height - 1; y >= 0; y--)
            {
                raw[p++] = 0;
                for (int x = 0; x < m_Width; x++)
                {
                    Color32 c = m_Pixels[y * m_Width + x];
                    raw[p++] = c.r;
                    raw[p++] = c.g;
                    raw[p++] = c.b;
                    if (alpha) raw[p++] = c.a;
                }
            }
            MemoryStream z = new MemoryStream();
            using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Optimal, true))
                zs.Write(raw, 0, raw.Length);

            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] ihdr = new byte[13];
            PutInt(ihdr, 0, m_Width);
            PutInt(ihdr, 4, m_Height);
            ihdr[8] = 8;
            ihdr[9] = (byte)(alpha ? 6 : 2);
            WriteChunk(png, "IHDR", ihdr);
            WriteChunk(png, "IDAT", z.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void PutInt(byte[] b, int at, int v)
        {
            b[at] = (byte)(v >> 24);
            b[at + 1] = (byte)(v >> 16);
            b[at + 2] = (byte)(v >> 8);
            b[at + 3] = (byte)v;
        }

        static void WriteChunk(Stream s, string type, byte[] data)
        {
            byte[] head = new byte[8];
            PutInt(head, 0, data.Length);
            for (int i = 0; i < 4; i++)
                head[4 + i] = (byte)type[i];
            s.Write(head, 0, 8);
            s.Write(data, 0, data.Length);
            uint crc = Crc32(head, 4, 4, 0xFFFFFFFFu);
            crc = Crc32(data, 0, data.Length, crc) ^ 0xFFFFFFFFu;
            byte[] tail = new byte[4];
            PutInt(tail, 0, (int)crc);
            s.Write(tail, 0, 4);
        }

        static uint Crc32(byte[] b, int start, int count, uint crc)
        {
            for (int i = start; i < start + count; i++)
            {
                crc ^= b[i];
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
            }
            return crc;
        }
    }

    public class Sprite : Object
    {
        Texture2D m_Texture;
        Rect m_Rect;
        Vector2 m_Pivot;
        float m_PixelsPerUnit;

        Sprite() { }

        // pivot is relative to the rect (0.5, 0.5 = centre), as in Unity.
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            Sprite s = new Sprite();
            s.m_Texture = texture;
            s.m_Rect = rect;
            s.m_Pivot = pivot;
            s.m_PixelsPerUnit = pixelsPerUnit;
            return s;
        }

        public Texture2D texture { get { return m_Texture; } }

        // Local-space bounds of the sprite (z extent 0).
        public Bounds bounds
        {
            get
            {
                Vector3 size = new Vector3(m_Rect.width / m_PixelsPerUnit, m_Rect.height / m_PixelsPerUnit, 0f);
                Vector3 center = new Vector3((0.5f - m_Pivot.x) * size.x, (0.5f - m_Pivot.y) * size.y, 0f);
                return new Bounds(center, size);
            }
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Vector2 mainTextureOffset = Vector2.zero;
        public Vector2 mainTextureScale = Vector2.one;

        // host: a plain material (scene builders give renderers one).
        public Material() { name = "Default-Material"; }

        /// <summary>
        /// Copies only the name, color, main texture, offset and scale. Unity's copy constructor
        /// also takes the source's shader and every other property.
        /// </summary>
        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            mainTexture = source.mainTexture;
            mainTextureOffset = source.mainTextureOffset;
            mainTextureScale = source.mainTextureScale;
        }
    }
}
