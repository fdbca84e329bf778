// Stand-in for Unity's sound and art, not rebuilt: sources and clips keep their settings, textures keep
// the PNG they were given and read its size from it.
using System;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public float minDistance { get; set; } = 1;
        public float volume { get; set; } = 1;
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float spatialBlend { get; set; }
        public float pitch { get; set; } = 1;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Play only sets isPlaying, which never turns false again, unlike Unity, where it ends
        /// with a non-looping clip.
        /// </summary>
        public void Play() { isPlaying = true; }
    }

    public sealed class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class ParticleEmitter : Component { }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        byte[] png = new byte[0];

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public bool LoadImage(byte[] data)
        {
            byte[] signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
            if (data == null || data.Length < 24 || !data.AsSpan(0, 8).SequenceEqual(signature)) return false;
            png = data;
            width = BigEndian(data, 16);
            height = BigEndian(data, 20);
            return true;
        }

        static int BigEndian(byte[] data, int at) { return data[at] << 24 | data[at + 1] << 16 | data[at + 2] << 8 | data[at + 3]; }

        /// <summary>
        /// This gives back the bytes last loaded, or an empty array, rather than encoding the
        /// pixels as Unity does.
        /// </summary>
        public byte[] EncodeToPNG() { return png; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect }; }
    }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
    }
}
