// Stands in for UnityEngine.Texture and Texture2D: images the game shows, loads from bytes
// (portraits) and encodes for sharing. Nothing is drawn: a texture holds its size, its pixels
// and the bytes it was loaded from.
using System;

namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; protected set; }

        public virtual int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        // A blank 1x1 PNG image (the screenshot and placeholder picture).
        internal static readonly byte[] BlankPng = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg==");

        private Color[] m_Pixels;
        private byte[] m_Encoded;

        public Texture2D(int width, int height)
        {
            Resize(width, height);
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height)
        {
        }

        private void Resize(int w, int h)
        {
            this.width = w;
            this.height = h;
            m_Pixels = new Color[Math.Max(0, w * h)];
        }

        public int mipmapCount
        {
            get { return 1; }
        }

        // Keeps the image bytes; a PNG's size is read from its header.
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length == 0)
            {
                return false;
            }
            m_Encoded = data;
            if (data.Length >= 24 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G')
            {
                Resize(BigEndian(data, 16), BigEndian(data, 20));
            }
            return true;
        }

        private static int BigEndian(byte[] b, int i)
        {
            return (b[i] << 24) | (b[i + 1] << 16) | (b[i + 2] << 8) | b[i + 3];
        }

        public Color[] GetPixels(int miplevel)
        {
            return (Color[])m_Pixels.Clone();
        }

        public void SetPixels(Color[] colors, int miplevel)
        {
            Array.Copy(colors, m_Pixels, Math.Min(colors.Length, m_Pixels.Length));
            m_Encoded = null;
        }

        // No screen to read from: the pixels stay as they are.
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }

        public void Apply(bool updateMipmaps)
        {
        }

        // The bytes the texture was loaded from, or a blank image.
        public byte[] EncodeToJPG()
        {
            return m_Encoded ?? BlankPng;
        }
    }

    public enum TextureFormat
    {
        RGB24 = 3
    }
}
