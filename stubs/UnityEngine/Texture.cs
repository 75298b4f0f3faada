// Stand-in for Unity's Texture, Texture2D, RenderTexture, and Graphics (plain: no pixels, no real encoding;
// Encode* return "STANDIN" + width + height as 4-byte ints, and LoadImage reads that size back).
using System;
using System.Text;

namespace UnityEngine
{
    public enum TextureFormat { ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }


    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        byte[] raw;
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) { this.width = width; this.height = height; }

        /// <summary>
        /// Copies nothing; Unity reads pixels from the active render target into the texture.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public void Compress(bool highQuality) { }
        /// <summary>
        /// Returns true for any data, where Unity returns false on bytes it cannot decode.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            raw = data;
            if (data.Length == 15 && Encoding.ASCII.GetString(data, 0, 7) == "STANDIN") { width = BitConverter.ToInt32(data, 7); height = BitConverter.ToInt32(data, 11); }
            return true;
        }
        public byte[] EncodeToJPG() { return Encode(); }

        byte[] Encode()
        {
            var b = new byte[15];
            Encoding.ASCII.GetBytes("STANDIN").CopyTo(b, 0);
            BitConverter.GetBytes(width).CopyTo(b, 7);
            BitConverter.GetBytes(height).CopyTo(b, 11);
            return b;
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer) { return new RenderTexture(width, height, depthBuffer); }
        public static void ReleaseTemporary(RenderTexture temp) { }
    }

    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest) { }
    }
}
