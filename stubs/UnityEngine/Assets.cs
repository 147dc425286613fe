// Stand-in for the Unity engine: materials, textures, sprites and text assets (no rendering).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            floats = new Dictionary<string, float>(source.floats);
            textures = new Dictionary<string, Texture>(source.textures);
            colors = new Dictionary<string, Color>(source.colors);
        }

        public void SetFloat(string property, float value) { floats[property] = value; }
        public float GetFloat(string property) { float value; floats.TryGetValue(property, out value); return value; }
        public void SetTexture(string property, Texture value) { textures[property] = value; }
        public Texture GetTexture(string property) { Texture value; textures.TryGetValue(property, out value); return value; }
        public void SetColor(string property, Color value) { colors[property] = value; }
        public Color GetColor(string property) { Color value; colors.TryGetValue(property, out value); return value; }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public enum TextureFormat
    {
        RGB24,
        RGBA32
    }

    public class Texture2D : Texture
    {
        /// <summary>
        /// The format and mipChain arguments are ignored here, while Unity creates the texture in
        /// that format, with or without mipmaps.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>Reads the size from a PNG's header; pixels are not decoded.</summary>
        public bool LoadImage(byte[] data)
        {
            // Only PNG is accepted here, while Unity's LoadImage also reads JPG and decodes the
            // pixels.
            if (data.Length < 24 || data[0] != 0x89 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G')
                return false;
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return true;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // The pivot is dropped here, while Unity keeps it as the sprite's pivot.
            return new Sprite { texture = texture, rect = rect };
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; private set; }
    }

    public class Canvas : Behaviour
    {
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;
    }

    public class AudioSource : Behaviour
    {
        public bool mute { get; set; }
    }
}
