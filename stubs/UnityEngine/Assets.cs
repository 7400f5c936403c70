// Stand-in for the engine, written for this project: blank assets (sprites, fonts, clips,
// materials, textures that encode to real PNGs) and the rendering, sound and animation
// components, which only record what they were asked to do.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class Font : Object { }
    public class AudioClip : Object { }

    public class Material : Object
    {
        Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public Vector2 mainTextureScale { get; set; } = Vector2.one;
        public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => SetTextureOffset("_MainTex", value); }
        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
        public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out var v) ? v : Vector2.zero;
        internal override void cloned(Dictionary<Object, Object> map) => offsets = new Dictionary<string, Vector2>(offsets);
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public enum TextureFormat { RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    /// <summary>Pixels are kept (RGBA, rows bottom-up); the screen it reads from is blank black.</summary>
    public class Texture2D : Texture
    {
        public TextureFormat format { get; }
        byte[] pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        /// <summary>
        /// The mipmap flag is ignored and every format keeps four bytes per pixel, where Unity
        /// allocates mip levels and sizes its storage by format.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipmap)
        {
            this.width = width; this.height = height; format = textureFormat;
            pixels = new byte[width * height * 4];
        }

        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
        {
            // Unity copies the screen rectangle starting at source.x and source.y; this stub
            // ignores that origin and only paints the covered pixels opaque black.
            for (int y = Math.Max(destY, 0); y < Math.Min(destY + (int)source.height, height); y++)
                for (int x = Math.Max(destX, 0); x < Math.Min(destX + (int)source.width, width); x++)
                {
                    int i = (y * width + x) * 4;
                    pixels[i] = pixels[i + 1] = pixels[i + 2] = 0;
                    pixels[i + 3] = 255;
                }
        }
        /// <summary>
        /// Empty here, unlike Unity, which uploads the pixel changes to the graphics card.
        /// </summary>
        public void Apply() { }
        internal override void cloned(Dictionary<Object, Object> map) => pixels = (byte[])pixels.Clone();

        /// <summary>A real PNG of the pixels: 8-bit RGB for RGB24, RGBA otherwise.</summary>
        public byte[] EncodeToPNG()
        {
            int ch = format == TextureFormat.RGB24 ? 3 : 4;
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Fastest, true))
                for (int y = height - 1; y >= 0; y--)
                {
                    zs.WriteByte(0);   // filter: none
                    for (int x = 0; x < width; x++) zs.Write(pixels, (y * width + x) * 4, ch);
                }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var ihdr = new byte[13];
            BinaryPrimitives.WriteInt32BigEndian(ihdr, width);
            BinaryPrimitives.WriteInt32BigEndian(ihdr.AsSpan(4), height);
            ihdr[8] = 8; ihdr[9] = (byte)(ch == 3 ? 2 : 6);
            chunk(png, "IHDR", ihdr); chunk(png, "IDAT", z.ToArray()); chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void chunk(Stream s, string type, byte[] data)
        {
            var b = new byte[data.Length + 12];
            BinaryPrimitives.WriteInt32BigEndian(b, data.Length);
            for (int i = 0; i < 4; i++) b[4 + i] = (byte)type[i];
            data.CopyTo(b, 8);
            uint crc = 0xFFFFFFFFu;   // CRC-32 of type and data
            for (int i = 4; i < b.Length - 4; i++)
            {
                crc ^= b[i];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
            }
            BinaryPrimitives.WriteUInt32BigEndian(b.AsSpan(b.Length - 4), ~crc);
            s.Write(b);
        }
    }

    public class MeshRenderer : Component
    {
        /// <summary>
        /// Unity copies the shared material on first access and names it after that material; this
        /// stub starts from a blank material named after the game object.
        /// </summary>
        Material _material;
        /// <summary>This renderer's own material, made on first use.</summary>
        public Material material { get => _material ??= new Material { name = go.name + " (Instance)" }; set => _material = value; }
        internal override void cloned(Dictionary<Object, Object> map) { if (_material != null) _material = Instantiate(_material); }
    }

    /// <summary>Plays nothing; every Play and PlayOneShot is recorded in Host.sounds by clip name.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public float volume { get; set; } = 1f;
        public bool isPlaying { get; private set; }
        public void Play() { if (clip == null) return; Host.sounds.Add(clip.name); isPlaying = true; }
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) { if (clip != null) Host.sounds.Add(clip.name); }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>Particles emitted so far (for the host).</summary>
        public int emitted { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Emit(int count) => emitted += count;
    }

    /// <summary>Nothing animates; the last state played and trigger set are kept for the host.</summary>
    public class Animator : Behaviour
    {
        public float speed { get; set; } = 1f;
        public string lastPlayed { get; private set; }
        public string lastTrigger { get; private set; }
        public void Play(string stateName) => lastPlayed = stateName;
        /// <summary>
        /// Layer and normalized time are ignored here.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime) => lastPlayed = stateName;
        public void SetTrigger(string name) => lastTrigger = name;
        public void StopPlayback() { }
    }

    public class Animation : Behaviour
    {
        public string lastPlayed { get; private set; }
        /// <summary>
        /// Always true here; Unity returns false when there is no clip to play.
        /// </summary>
        public bool Play() { lastPlayed = "default"; return true; }
        public bool Play(string animation) { lastPlayed = animation; return true; }
        public void Stop() { }
    }
}
