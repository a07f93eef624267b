// Stand-in for the texture rescaling helper (TextureScale): Bilinear resizes a Texture2D's pixels in place.
using UnityEngine;

public static class TextureScale
{
    public static void Bilinear(Texture2D tex, int newWidth, int newHeight)
    {
        int w = tex.width;
        int h = tex.height;
        Color[] src = tex.GetPixels();
        Color[] dst = new Color[newWidth * newHeight];
        for (int y = 0; y < newHeight; y++)
        {
            // Sample at the centre of each new pixel, mapped into the source.
            float sy = Mathf.Clamp((y + 0.5f) * h / newHeight - 0.5f, 0f, h - 1);
            int y0 = (int)sy;
            int y1 = Mathf.Min(y0 + 1, h - 1);
            float ty = sy - y0;
            for (int x = 0; x < newWidth; x++)
            {
                float sx = Mathf.Clamp((x + 0.5f) * w / newWidth - 0.5f, 0f, w - 1);
                int x0 = (int)sx;
                int x1 = Mathf.Min(x0 + 1, w - 1);
                float tx = sx - x0;
                Color bottom = Color.Lerp(src[y0 * w + x0], src[y0 * w + x1], tx);
                Color top = Color.Lerp(src[y1 * w + x0], src[y1 * w + x1], tx);
                dst[y * newWidth + x] = Color.Lerp(bottom, top, ty);
            }
        }
        tex.Resize(newWidth, newHeight);
        tex.SetPixels(dst);
        tex.Apply();
    }
}
