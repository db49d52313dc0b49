// Stand-in for the Unity engine's rendering (textures, materials, shaders, meshes, GL, Graphics,
// cameras, lights, renderers, particles, gizmos): keeps state, draws nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextureFormat
    {
        Alpha8 = 1,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5,
    }

    public class Texture : Object
    {
        private static int lastId;
        private readonly int nativeId = System.Threading.Interlocked.Increment(ref lastId);

        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }

        /// <summary>A number unique to this texture (the engine's graphics-card handle).</summary>
        public int GetNativeTextureID() => nativeId;
    }

    /// <summary>A texture kept as an array of pixels, row by row from the bottom.</summary>
    public class Texture2D : Texture
    {
        private Color32[] pixels;

        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height, format, mipmap, false) { }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear)
        {
            this.width = width;
            this.height = height;
            this.format = format;
            pixels = new Color32[width * height];
        }

        public TextureFormat format { get; private set; }

        public Color32[] GetPixels32() => (Color32[])pixels.Clone();

        /// <summary>The stand-in keeps no mip levels: every level reads as the full image.</summary>
        public Color32[] GetPixels32(int miplevel) => GetPixels32();

        public void SetPixels32(Color32[] colors)
        {
            if (colors.Length != pixels.Length) throw new ArgumentException("SetPixels32: wrong number of pixels");
            pixels = (Color32[])colors.Clone();
        }

        public Color GetPixel(int x, int y)
        {
            x = Mathf.Clamp(x, 0, width - 1);
            y = Mathf.Clamp(y, 0, height - 1);
            return pixels[y * width + x];
        }

        /// <summary>The colour at (u, v) in [0, 1], mixed from the four nearest pixels.</summary>
        public Color GetPixelBilinear(float u, float v)
        {
            float fx = u * width - 0.5f, fy = v * height - 0.5f;
            int x0 = Mathf.FloorToInt(fx), y0 = Mathf.FloorToInt(fy);
            float tx = fx - x0, ty = fy - y0;
            Color bottom = Color.Lerp(GetPixel(x0, y0), GetPixel(x0 + 1, y0), tx);
            Color top = Color.Lerp(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), tx);
            return Color.Lerp(bottom, top, ty);
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= width || y >= height) return;
            pixels[y * width + x] = color;
        }

        /// <summary>Uploads to the graphics card in the engine; nothing to do here.</summary>
        public void Apply() { }

        public void Apply(bool updateMipmaps) { }

        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }

        /// <summary>Takes the size from a PNG header; the pixels are not decoded and read as clear.</summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != (byte)'P' || data[2] != (byte)'N' || data[3] != (byte)'G')
                return false;
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            pixels = new Color32[width * height];
            return true;
        }

        /// <summary>Reads from the active render target, which holds nothing: the area reads as clear.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                    SetPixel(destX + x, destY + y, new Color(0f, 0f, 0f, 0f));
        }

        /// <summary>The pixels as an uncompressed-filter PNG (8-bit RGBA).</summary>
        public byte[] EncodeToPNG()
        {
            var raw = new System.IO.MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++)
                {
                    Color32 c = pixels[y * width + x];
                    raw.WriteByte(c.r); raw.WriteByte(c.g); raw.WriteByte(c.b); raw.WriteByte(c.a);
                }
            }
            var z = new System.IO.MemoryStream();
            using (var zs = new System.IO.Compression.ZLibStream(z, System.IO.Compression.CompressionLevel.Fastest, true))
                raw.WriteTo(zs);
            var png = new System.IO.MemoryStream();
            png.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 }, 0, 8);
            byte[] ihdr = new byte[13];
            PutInt(ihdr, 0, width); PutInt(ihdr, 4, height);
            ihdr[8] = 8; ihdr[9] = 6;
            WriteChunk(png, "IHDR", ihdr);
            WriteChunk(png, "IDAT", z.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static void PutInt(byte[] b, int at, int v)
        {
            b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
        }

        private static void WriteChunk(System.IO.Stream s, string type, byte[] data)
        {
            byte[] head = new byte[8];
            PutInt(head, 0, data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            s.Write(head, 0, 8);
            s.Write(data, 0, data.Length);
            uint crc = 0xFFFFFFFFu;
            for (int i = 4; i < 8; i++) crc = Crc(crc, head[i]);
            foreach (byte b in data) crc = Crc(crc, b);
            byte[] tail = new byte[4];
            PutInt(tail, 0, (int)~crc);
            s.Write(tail, 0, 4);
        }

        private static uint Crc(uint crc, byte b)
        {
            crc ^= b;
            for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
            return crc;
        }
    }

    public class RenderTexture : Texture
    {
        /// <summary>The render target GL and ReadPixels use; null is the screen.</summary>
        public static RenderTexture active { get; set; }

        public int depth { get; private set; }

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
        }
    }

    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> known = new Dictionary<string, Shader>();

        /// <summary>The shader of that name; the stand-in knows every name.</summary>
        public static Shader Find(string name)
        {
            if (!known.TryGetValue(name, out Shader s))
            {
                s = new Shader { name = name };
                known[name] = s;
            }
            return s;
        }
    }

    public class Material : Object
    {
        public Shader shader;
        public Texture mainTexture;
        public Color color = Color.white;

        private readonly Dictionary<string, Color> namedColors = new Dictionary<string, Color>();
        private readonly Dictionary<string, Texture> namedTextures = new Dictionary<string, Texture>();

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader?.name;
        }

        /// <summary>Sets a named colour of the shader ("_Color" is the main colour).</summary>
        public void SetColor(string propertyName, Color value)
        {
            namedColors[propertyName] = value;
            if (propertyName == "_Color") color = value;
        }

        /// <summary>Sets a named texture of the shader ("_MainTex" is the main texture).</summary>
        public void SetTexture(string propertyName, Texture value)
        {
            namedTextures[propertyName] = value;
            if (propertyName == "_MainTex") mainTexture = value;
        }

        /// <summary>Selects the pass for GL drawing; always succeeds.</summary>
        public bool SetPass(int pass) => true;
    }

    public struct Bounds
    {
        public Vector3 center;
        public Vector3 size;

        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
    }

    public class Mesh : Object
    {
        /// <summary>The box around the vertices.</summary>
        public Bounds bounds
        {
            get
            {
                if (vertices.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);
                Vector3 min = vertices[0], max = vertices[0];
                foreach (Vector3 v in vertices)
                {
                    min = new Vector3(Mathf.Min(min.x, v.x), Mathf.Min(min.y, v.y), Mathf.Min(min.z, v.z));
                    max = new Vector3(Mathf.Max(max.x, v.x), Mathf.Max(max.y, v.y), Mathf.Max(max.z, v.z));
                }
                return new Bounds((min + max) / 2f, max - min);
            }
        }

        public Vector3[] vertices = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public int[] triangles = new int[0];
        public Color[] colors = new Color[0];

        public void Clear()
        {
            vertices = new Vector3[0];
            uv = new Vector2[0];
            triangles = new int[0];
            colors = new Color[0];
        }
    }

    public static class Graphics
    {
        public static void DrawMeshNow(Mesh mesh, Vector3 position, Quaternion rotation) { }
    }

    /// <summary>Immediate-mode drawing: only the matrix stack depth and the open primitive are kept.</summary>
    public static class GL
    {
        private static int matrixDepth;

        /// <summary>The primitive between Begin and End, or -1 outside.</summary>
        public static int CurrentMode { get; private set; } = -1;

        public static void PushMatrix() { matrixDepth++; }
        public static void PopMatrix() { if (matrixDepth > 0) matrixDepth--; }
        public static void LoadOrtho() { }
        public static void LoadPixelMatrix(float left, float right, float bottom, float top) { }
        public static void Begin(int mode) { CurrentMode = mode; }
        public static void End() { CurrentMode = -1; }
        public static void Color(Color c) { }
        public static void TexCoord(Vector3 v) { }
        public static void TexCoord2(float x, float y) { }
        public static void Vertex(Vector3 v) { }
        public static void Vertex3(float x, float y, float z) { }
    }

    public static class RenderSettings
    {
        public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
    }

    public class Renderer : Component
    {
        public bool enabled = true;

        private Material instanceMaterial;

        /// <summary>The renderer's own material (made on first use).</summary>
        public Material material
        {
            get => instanceMaterial ??= new Material(Shader.Find("Diffuse"));
            set => instanceMaterial = value;
        }
    }

    public class MeshRenderer : Renderer { }

    public class MeshFilter : Component
    {
        public Mesh mesh = new Mesh();
    }

    public class SkinnedMeshRenderer : Renderer { }

    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float shadowStrength = 1f;
    }

    public class ParticleSystem : Component
    {
        public struct Particle
        {
            public Vector3 position;
            public float lifetime;
            public float size;
            public float rotation;
            public Color32 color;
        }

        private Particle[] live = new Particle[0];

        /// <summary>The particles last set.</summary>
        public Particle[] Particles => live;

        public void SetParticles(Particle[] particles, int size)
        {
            live = new Particle[size];
            Array.Copy(particles, live, size);
        }
    }

    /// <summary>A camera: a perspective or orthographic view from its transform (looking along +z),
    /// with real point mapping; it renders nothing.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public int cullingMask = -1;
        public RenderTexture targetTexture;

        private Matrix4x4? customProjection;

        /// <summary>The first enabled camera on an object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.Live)
                    if (go.tag == "MainCamera" && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }

        public Rect pixelRect => targetTexture != null
            ? new Rect(0f, 0f, targetTexture.width, targetTexture.height)
            : new Rect(0f, 0f, Screen.width, Screen.height);

        public float aspect => pixelRect.height == 0f ? 1f : pixelRect.width / pixelRect.height;

        public Matrix4x4 projectionMatrix
        {
            get
            {
                if (customProjection.HasValue) return customProjection.Value;
                float n = nearClipPlane, f = farClipPlane;
                Matrix4x4 m = new Matrix4x4();
                if (orthographic)
                {
                    m.m00 = 1f / (orthographicSize * aspect);
                    m.m11 = 1f / orthographicSize;
                    m.m22 = -2f / (f - n);
                    m.m23 = -(f + n) / (f - n);
                    m.m33 = 1f;
                }
                else
                {
                    float cot = 1f / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
                    m.m00 = cot / aspect;
                    m.m11 = cot;
                    m.m22 = -(f + n) / (f - n);
                    m.m23 = -2f * f * n / (f - n);
                    m.m32 = -1f;
                }
                return m;
            }
            set => customProjection = value;
        }

        /// <summary>Draws the view in the engine; nothing here.</summary>
        public void Render() { }

        // Half extents of the view at distance 1 (perspective) or in total (orthographic).
        private Vector2 HalfExtents()
        {
            float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            return new Vector2(h * aspect, h);
        }

        /// <summary>Screen pixels (x, y from the bottom left) and z = distance along the view.</summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Transform t = transform;
            Quaternion r = t.rotation;
            Quaternion inv = new Quaternion(-r.x, -r.y, -r.z, r.w);
            Vector3 local = inv * (p - t.position);
            Vector2 half = HalfExtents();
            float d = orthographic ? 1f : local.z;
            float nx = d == 0f ? 0f : local.x / (d * half.x);
            float ny = d == 0f ? 0f : local.y / (d * half.y);
            Rect px = pixelRect;
            return new Vector3(px.x + (nx + 1f) / 2f * px.width, px.y + (ny + 1f) / 2f * px.height, local.z);
        }

        /// <summary>The world point at screen pixel (x, y) and distance z along the view.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            Rect px = pixelRect;
            float nx = (s.x - px.x) / px.width * 2f - 1f;
            float ny = (s.y - px.y) / px.height * 2f - 1f;
            Vector2 half = HalfExtents();
            float d = orthographic ? 1f : s.z;
            Vector3 local = new Vector3(nx * half.x * d, ny * half.y * d, s.z);
            Transform t = transform;
            return t.position + t.rotation * local;
        }
    }

    public class Font : Object { }

    /// <summary>One clip's playback settings in an Animation.</summary>
    public class AnimationState
    {
        public string name;
        public float speed = 1f;
        public float normalizedSpeed = 1f;
    }

    /// <summary>Plays named clips on a model; the stand-in only remembers which clip is playing.</summary>
    public class Animation : Behaviour
    {
        private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        /// <summary>The clip last played or faded to (null if none).</summary>
        public string CurrentClip { get; private set; }

        /// <summary>The settings of the named clip (made on first use).</summary>
        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out AnimationState st))
                {
                    st = new AnimationState { name = name };
                    states[name] = st;
                }
                return st;
            }
        }

        public bool Play(string animation)
        {
            CurrentClip = animation;
            return true;
        }

        public void CrossFade(string animation) { CurrentClip = animation; }

        public void Rewind() { }

        public void Sample() { }
    }

    /// <summary>Editor drawing aids: only the colour is kept.</summary>
    public static class Gizmos
    {
        public static Color color = Color.white;

        public static void DrawLine(Vector3 from, Vector3 to) { }

        public static void DrawIcon(Vector3 center, string name) { }
    }
}
