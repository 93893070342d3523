// Stand-in for UnityEngine (engine): renderers, materials, shaders, textures, sprites, meshes (plain data, no drawing).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
        Material[] m_Shared = new Material[1];
        bool m_Instanced;

        public Material sharedMaterial
        {
            get => m_Shared.Length > 0 ? m_Shared[0] : null;
            set { if (m_Shared.Length == 0) m_Shared = new Material[1]; m_Shared[0] = value; m_Instanced = false; }
        }
        public Material[] sharedMaterials { get => (Material[])m_Shared.Clone(); set { m_Shared = (Material[])value.Clone(); m_Instanced = false; } }
        public Material material
        {
            get
            {
                if (!m_Instanced && sharedMaterial != null) { m_Shared[0] = new Material(sharedMaterial); m_Instanced = true; }
                return sharedMaterial;
            }
            set { sharedMaterial = value; m_Instanced = true; }
        }
        public Material[] materials
        {
            get
            {
                if (!m_Instanced) { for (int i = 0; i < m_Shared.Length; i++) if (m_Shared[i] != null) m_Shared[i] = new Material(m_Shared[i]); m_Instanced = true; }
                return (Material[])m_Shared.Clone();
            }
            set { sharedMaterials = value; m_Instanced = true; }
        }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; }
    public class TrailRenderer : Renderer { public float time = 5f, startWidth = 1f, endWidth = 1f; }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX, flipY;
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_Found = new Dictionary<string, Shader>();
        public static Shader Find(string name)
        {
            if (!s_Found.TryGetValue(name, out var s)) s_Found[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> m_Props = new Dictionary<string, object>();
        public Shader shader;

        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
        public Material(Material source)
        {
            shader = source.shader; name = source.name;
            foreach (var kv in source.m_Props) m_Props[kv.Key] = kv.Value;
        }
        T Get<T>(string p) => m_Props.TryGetValue(p, out var v) && v is T t ? t : default;
        public Color color { get => m_Props.ContainsKey("_Color") ? GetColor("_Color") : Color.white; set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public void SetColor(string p, Color c) { m_Props[p] = c; }
        public Color GetColor(string p) => Get<Color>(p);
        public void SetFloat(string p, float f) { m_Props[p] = f; }
        public float GetFloat(string p) => Get<float>(p);
        public void SetTexture(string p, Texture t) { m_Props[p] = t; }
        public Texture GetTexture(string p) => Get<Texture>(p);
    }

    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public TextureFormat format;
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) { this.width = width; this.height = height; this.format = format; }
        // No frame buffer and no pixels are kept: there is nothing to read or upload.
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;
        public int depth;
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;
        public Bounds bounds => new Bounds((rect.size * 0.5f - pivot) / pixelsPerUnit, rect.size / pixelsPerUnit);

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) =>
            new Sprite { texture = texture, rect = rect, pivot = Vector2.Scale(pivot, rect.size), pixelsPerUnit = pixelsPerUnit, name = texture != null ? texture.name : "" };
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0], normals = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public Color[] colors = new Color[0];
        public int[] triangles = new int[0];
        public void Clear() { vertices = new Vector3[0]; normals = new Vector3[0]; uv = new Vector2[0]; colors = new Color[0]; triangles = new int[0]; }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        public Mesh mesh { get => sharedMesh; set => sharedMesh = value; }
    }

    public struct UIVertex
    {
        public Vector3 position, normal;
        public Color32 color;
        public Vector2 uv0;
    }

    public class CanvasRenderer : Component
    {
        public int materialCount;
        public Mesh mesh;
        public readonly List<UIVertex> vertices = new List<UIVertex>();
        public Material[] materials = new Material[0];
        public Texture texture;

        public void SetMesh(Mesh m) { mesh = m; }
        public void SetMaterial(Material m, Texture t) { materialCount = Mathf.Max(materialCount, 1); SetMaterial(m, 0); texture = t; }
        public void SetMaterial(Material m, int index)
        {
            if (materials.Length < materialCount) System.Array.Resize(ref materials, materialCount);
            if (index < materials.Length) materials[index] = m;
        }
        public void SetVertices(List<UIVertex> v) { vertices.Clear(); vertices.AddRange(v); }
        public void Clear() { vertices.Clear(); mesh = null; }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public class Font : Object { }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }
}
