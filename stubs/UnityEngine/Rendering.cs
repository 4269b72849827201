// Stand-in for the Unity engine: materials, textures, meshes, renderers, lights and cameras. Nothing
// is drawn: each keeps what is set on it so that the host can print it. A renderer's bounds are
// those of its mesh (a unit cube when it has none) placed by the object's world transform.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        public Shader(string name)
        {
            this.name = name;
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        private readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public Material(Shader shader)
        {
            this.shader = shader;
            name = "New Material";
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            color = source.color;
            foreach (KeyValuePair<string, Texture> pair in source.textures)
            {
                textures[pair.Key] = pair.Value;
            }
            foreach (KeyValuePair<string, Vector2> pair in source.scales)
            {
                scales[pair.Key] = pair.Value;
            }
            foreach (KeyValuePair<string, float> pair in source.floats)
            {
                floats[pair.Key] = pair.Value;
            }
        }

        public Shader shader { get; set; }

        public Color color { get; set; } = Color.white;

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public void SetTexture(string property, Texture texture)
        {
            textures[property] = texture;
        }

        public Texture GetTexture(string property)
        {
            return textures.TryGetValue(property, out Texture texture) ? texture : null;
        }

        public void SetTextureScale(string property, Vector2 scale)
        {
            scales[property] = scale;
        }

        public Vector2 GetTextureScale(string property)
        {
            return scales.TryGetValue(property, out Vector2 scale) ? scale : Vector2.one;
        }

        public void SetFloat(string property, float value)
        {
            floats[property] = value;
        }

    }

    public enum FilterMode
    {
        Point,
        Bilinear,
        Trilinear
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
    }

    public enum TextureFormat
    {
        RGBA32 = 4
    }

    public static class ImageConversion
    {
        /// <summary>Takes the size of a PNG image; other data is refused, as Unity refuses what it cannot read.</summary>
        public static bool LoadImage(this Texture2D tex, byte[] data)
        {
            byte[] signature = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
            // Only the PNG header's width and height are taken and no pixels are decoded; JPEG
            // data also gives false here, unlike Unity, whose LoadImage decodes JPG as well as
            // PNG.
            if (data == null || data.Length < 24 || !data.AsSpan(0, 8).SequenceEqual(signature))
            {
                return false;
            }
            tex.width = System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(16, 4));
            tex.height = System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(20, 4));
            return true;
        }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// The format, mip count and linear flag are ignored here, unlike Unity, which builds the
        /// texture with them.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, int mipCount, bool linear) : this(width, height)
        {
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; internal set; }

        public static Sprite Create(Texture2D texture)
        {
            return new Sprite { texture = texture, name = texture.name };
        }
    }

    public class Mesh : Object
    {
        private Vector3[] meshVertices = new Vector3[0];
        private Vector2[] meshUV = new Vector2[0];

        public Vector3[] vertices
        {
            get { return (Vector3[])meshVertices.Clone(); }
            set { meshVertices = (Vector3[])value.Clone(); }
        }

        public Vector2[] uv
        {
            get { return (Vector2[])meshUV.Clone(); }
            set
            {
                if (value.Length != meshVertices.Length)
                {
                    Debug.LogError("Mesh.uv is out of bounds. The supplied array needs to be the same size as the Mesh.vertices array.");
                    return;
                }
                meshUV = (Vector2[])value.Clone();
            }
        }

        /// <summary>
        /// The array is kept and returned as given, without the copy and index check that Unity
        /// makes.
        /// </summary>
        public int[] triangles { get; set; } = new int[0];

        /// <summary>
        /// Does nothing here, unlike Unity, which recomputes the mesh bounds from its vertices.
        /// </summary>
        public void RecalculateBounds()
        {
        }

        /// <summary>
        /// Does nothing here, unlike Unity, which recomputes the normals from the triangles and
        /// vertices.
        /// </summary>
        public void RecalculateNormals()
        {
        }

        internal Mesh Copy()
        {
            // The copy takes the name, vertices and UV but not the triangles, unlike the mesh
            // instance Unity makes, which copies them too.
            return new Mesh { name = name + " Instance", meshVertices = meshVertices, meshUV = meshUV };
        }
    }

    public class MeshFilter : Component
    {
        [NonSerialized]
        private bool instanced;

        public Mesh sharedMesh { get; set; }

        /// <summary>The first read makes this filter's own copy of the shared mesh, as in Unity.</summary>
        public Mesh mesh
        {
            get
            {
                // With no shared mesh this getter gives null, unlike Unity, which creates a new
                // empty mesh and assigns it.
                if (!instanced && sharedMesh != null)
                {
                    sharedMesh = sharedMesh.Copy();
                    instanced = true;
                }
                return sharedMesh;
            }
            set
            {
                sharedMesh = value;
                instanced = true;
            }
        }
    }

    public struct Bounds
    {
        public Vector3 min;
        public Vector3 max;

        public Bounds(Vector3 center, Vector3 size)
        {
            min = center - size * 0.5f;
            max = center + size * 0.5f;
        }

        public Vector3 center
        {
            get { return (min + max) * 0.5f; }
        }

        public Vector3 size
        {
            get { return max - min; }
        }

        internal void Encapsulate(Vector3 point)
        {
            min = new Vector3(Math.Min(min.x, point.x), Math.Min(min.y, point.y), Math.Min(min.z, point.z));
            max = new Vector3(Math.Max(max.x, point.x), Math.Max(max.y, point.y), Math.Max(max.z, point.z));
        }

        /// <summary>The world box around the given local corners placed by a transform.</summary>
        internal static Bounds Around(Transform transform, Vector3[] localPoints)
        {
            Bounds b = new Bounds(transform.TransformPoint(localPoints[0]), Vector3.zero);
            foreach (Vector3 p in localPoints)
            {
                b.Encapsulate(transform.TransformPoint(p));
            }
            return b;
        }

        internal static Vector3[] UnitCube()
        {
            List<Vector3> corners = new List<Vector3>();
            for (int i = 0; i < 8; i++)
            {
                corners.Add(new Vector3((i & 1) - 0.5f, ((i >> 1) & 1) - 0.5f, ((i >> 2) & 1) - 0.5f));
            }
            return corners.ToArray();
        }
    }

    public class Renderer : Component
    {
        private Material[] shared = new Material[0];
        [NonSerialized]
        private bool instanced;

        public bool enabled { get; set; } = true;

        public Material sharedMaterial
        {
            get { return shared.Length > 0 ? shared[0] : null; }
            set { shared = new[] { value }; }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])shared.Clone(); }
            set { shared = (Material[])value.Clone(); }
        }

        /// <summary>The first read gives this renderer its own copies of its materials, as in Unity.</summary>
        public Material[] materials
        {
            get
            {
                if (!instanced)
                {
                    for (int i = 0; i < shared.Length; i++)
                    {
                        if (shared[i] != null)
                        {
                            shared[i] = new Material(shared[i]) { name = shared[i].name + " (Instance)" };
                        }
                    }
                    instanced = true;
                }
                return (Material[])shared.Clone();
            }
            set
            {
                shared = (Material[])value.Clone();
                instanced = true;
            }
        }

        public Material material
        {
            get
            {
                Material[] all = materials;
                return all.Length > 0 ? all[0] : null;
            }
            set { materials = new[] { value }; }
        }

        public Bounds bounds
        {
            get
            {
                MeshFilter filter = GetComponent<MeshFilter>();
                Vector3[] points = filter != null && filter.sharedMesh != null && filter.sharedMesh.vertices.Length > 0
                    ? filter.sharedMesh.vertices
                    : Bounds.UnitCube();
                return Bounds.Around(transform, points);
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        private Vector3[] positions = new Vector3[2];

        public int positionCount
        {
            get { return positions.Length; }
            set { Array.Resize(ref positions, value); }
        }

        public void SetPositions(Vector3[] newPositions)
        {
            Array.Copy(newPositions, positions, Math.Min(newPositions.Length, positions.Length));
        }

    }

    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1;
        public Color color { get; set; } = Color.white;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60;
        public Color backgroundColor { get; set; } = Color.black;

        /// <summary>A ray from the camera through a screen point of a perspective view.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float tanHalf = Mathf.Sin(fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float aspect = (float)Screen.width / Screen.height;
            float x = (2 * position.x / Screen.width - 1) * tanHalf * aspect;
            float y = (2 * position.y / Screen.height - 1) * tanHalf;
            // The ray starts at the camera's position, unlike Unity, whose ray starts on the near
            // clip plane.
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
        }
    }

    public class ReflectionProbe : Behaviour
    {
        private int renders;

        public Color backgroundColor { get; set; } = Color.black;

        /// <summary>Nothing is drawn: the request is counted and its number returned.</summary>
        public int RenderProbe()
        {
            return ++renders;
        }
    }

    public static class RenderSettings
    {
        public static Color ambientLight { get; set; } = Color.black;
    }
}
