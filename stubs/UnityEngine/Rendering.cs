// Stand-in for Unity's engine (UnityEngine, UnityEngine.U2D): renderers, materials, textures, sprites, cameras and gizmos — nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    /// <summary>A material is a name and colours by shader property name ("_Color" is color).</summary>
    public class Material : Object
    {
        private readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();

        // For the asset loader: a material made from JSON.
        internal Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            foreach (var pair in source.m_Colors) m_Colors[pair.Key] = pair.Value;
        }

        public Color color
        {
            get => GetColor("_Color");
            set => SetColor("_Color", value);
        }

        // A colour never set reads white, a shader's usual default.
        public Color GetColor(string name) => m_Colors.TryGetValue(name, out Color c) ? c : Color.white;

        public void SetColor(string name, Color value) => m_Colors[name] = value;
    }

    public class Texture : Object
    {
        internal Texture()
        {
        }
    }

    /// <summary>Art is a placeholder: a texture is just a name.</summary>
    public class Texture2D : Texture
    {
        internal Texture2D()
        {
        }

        /// <summary>A valid PNG file of a 1x1 blank (transparent) image.</summary>
        public byte[] EncodeToPNG()
        {
            var png = new MemoryStream();
            png.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 0x0D, 0x0A, 0x1A, 0x0A });
            // width 1, height 1, 8 bits a channel, RGBA, no interlace
            WriteChunk(png, "IHDR", new byte[] { 0, 0, 0, 1, 0, 0, 0, 1, 8, 6, 0, 0, 0 });
            var pixels = new MemoryStream();
            using (var zlib = new ZLibStream(pixels, CompressionLevel.Optimal, true))
                zlib.Write(new byte[] { 0, 0, 0, 0, 0 });   // the row's filter byte, then one RGBA pixel
            WriteChunk(png, "IDAT", pixels.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void WriteChunk(Stream png, string type, byte[] data)
        {
            WriteBigEndian(png, (uint)data.Length);
            byte[] typeAndData = new byte[4 + data.Length];
            for (int i = 0; i < 4; i++) typeAndData[i] = (byte)type[i];
            data.CopyTo(typeAndData, 4);
            png.Write(typeAndData);
            WriteBigEndian(png, Crc32(typeAndData));
        }

        static void WriteBigEndian(Stream s, uint v)
        {
            s.Write(new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v });
        }

        // The CRC the PNG format specifies (polynomial 0xEDB88320).
        static uint Crc32(byte[] bytes)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in bytes)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            return crc ^ 0xFFFFFFFF;
        }
    }

    /// <summary>Art is a placeholder: a sprite is just a name.</summary>
    public class Sprite : Object
    {
        internal Sprite()
        {
        }
    }

    /// <summary>
    /// Draws nothing. material gives this renderer its own copy of the shared material on first use,
    /// as Unity does, so changing it leaves the asset alone.
    /// </summary>
    public class Renderer : Component
    {
        [SerializeField] private Material m_Material;
        private bool m_OwnsMaterial;

        public Material material
        {
            get
            {
                if (!m_OwnsMaterial && m_Material != null)
                {
                    m_Material = new Material(m_Material);
                    m_OwnsMaterial = true;
                }
                return m_Material;
            }
            set
            {
                m_Material = value;
                m_OwnsMaterial = false;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class LineRenderer : Renderer
    {
        [SerializeField] private Vector3[] m_Positions = new Vector3[0];

        public int positionCount
        {
            get => m_Positions.Length;
            set => Array.Resize(ref m_Positions, value);
        }

        public void SetPosition(int index, Vector3 position) => m_Positions[index] = position;
    }

    public class ParticleSystemRenderer : Renderer
    {
    }

    [Flags]
    public enum DepthTextureMode
    {
        Depth = 1,
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public DepthTextureMode depthTextureMode;

        /// <summary>The first enabled camera, on an active object, tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera camera in FindObjectsOfType<Camera>())
                    if (camera.enabled && camera.CompareTag("MainCamera")) return camera;
                return null;
            }
        }
    }

    /// <summary>Editor drawing: nothing is drawn.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }
}

namespace UnityEngine.U2D
{
    /// <summary>Gives a sprite of any name asked for (art is a placeholder), the same one each time.</summary>
    public class SpriteAtlas : Object
    {
        private readonly Dictionary<string, Sprite> m_Sprites = new Dictionary<string, Sprite>();

        internal SpriteAtlas()
        {
        }

        public Sprite GetSprite(string name)
        {
            if (!m_Sprites.TryGetValue(name, out Sprite sprite))
            {
                sprite = new Sprite { name = name };
                m_Sprites[name] = sprite;
            }
            return sprite;
        }
    }
}
