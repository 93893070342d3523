// Stand-in for UnityEngine (engine): renderers, materials, shaders, textures, sprites, meshes (plain data, no drawing).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public string sortingLayerName = "Default";
        Material[] m_Shared = new Material[1];
        bool m_Instanced;

        public Material sharedMaterial
        {
            get => m_Shared.Length > 0 ? m_Shared[0] : null;
            set { if (m_Shared.Length == 0) m_Shared = new Material[1]; m_Shared[0] = value; m_Instanced = false; }
        }
        public Material[] sharedMaterials => (Material[])m_Shared.Clone();
        public Material material
        {
            get
            {
                // The first read copies the shared material, as Unity does, but the copy keeps the
                // same name, where Unity appends " (Instance)".
                if (!m_Instanced && sharedMaterial != null) { m_Shared[0] = new Material(sharedMaterial); m_Instanced = true; }
                return sharedMaterial;
            }
            set { sharedMaterial = value; m_Instanced = true; }
        }
    }

    public class MeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { public float time = 5f; }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Shader : Object { }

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
        public void SetColor(string p, Color c) { m_Props[p] = c; }
    }

    public enum TextureFormat { RGB24 = 3 }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        // No frame buffer and no pixels are kept: there is nothing to read or upload.
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;
        public Bounds bounds => new Bounds((rect.size * 0.5f - pivot) / pixelsPerUnit, rect.size / pixelsPerUnit);

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) =>
            new Sprite { rect = rect, pivot = Vector2.Scale(pivot, rect.size), pixelsPerUnit = pixelsPerUnit, name = texture != null ? texture.name : "" };
    }

    public class Mesh : Object
    {
        /// <summary>
        /// Plain arrays: editing an element changes the mesh at once, whereas Unity's getters
        /// return copies that must be assigned back.
        /// </summary>
        public Vector3[] vertices = new Vector3[0], normals = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public int[] triangles = new int[0];
        public void Clear() { vertices = new Vector3[0]; normals = new Vector3[0]; uv = new Vector2[0]; triangles = new int[0]; }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        /// <summary>
        /// Gives the shared mesh itself, unlike Unity, which copies it on first access so edits
        /// leave other users untouched.
        /// </summary>
        public Mesh mesh { get => sharedMesh; set => sharedMesh = value; }
    }

    public struct UIVertex
    {
        public Vector3 position, normal;
        public Vector2 uv0;
    }

    // No drawing: the mesh, materials and vertices given are not kept.
    public class CanvasRenderer : Component
    {
        public int materialCount;
        public void SetMesh(Mesh m) { }
        public void SetMaterial(Material m, Texture t) { materialCount = Mathf.Max(materialCount, 1); }
        public void SetMaterial(Material m, int index) { }
        public void SetVertices(List<UIVertex> v) { }
        public void Clear() { }
    }

    public class TextMesh : Component
    {
        public string text = "";
    }
}
