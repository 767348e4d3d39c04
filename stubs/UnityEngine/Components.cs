// Stand-in for the Unity engine: meshes, materials, textures, renderers, cameras, lights, audio
// sources and particle systems. They keep what the scripts set; nothing is rendered or heard.
using System;
using StbImageSharp;

namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        // an 8-bit image decoded to RGBA, its first row the bottom one as in the engine
        internal static Texture2D FromImage(byte[] file)
        {
            ImageResult image = ImageResult.FromMemory(file, ColorComponents.RedGreenBlueAlpha);
            Texture2D t = new Texture2D(image.Width, image.Height);
            for (int y = 0; y < image.Height; y++)
            {
                for (int x = 0; x < image.Width; x++)
                {
                    int i = ((image.Height - 1 - y) * image.Width + x) * 4;
                    byte[] d = image.Data;
                    t.pixels[y * image.Width + x] = new Color(d[i] / 255f, d[i + 1] / 255f, d[i + 2] / 255f, d[i + 3] / 255f);
                }
            }
            return t;
        }

        // coordinates wrap, as with a repeating texture
        public Color GetPixel(int x, int y)
        {
            // Unity clamps or repeats out-of-range coordinates according to the texture's wrap
            // mode, but here they always repeat: on a texture 4 wide, x = -1 reads column 3 and x
            // = 5 reads column 1.
            x = ((x % width) + width) % width;
            y = ((y % height) + height) % height;
            return pixels[y * width + x];
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Vector2 mainTextureScale = Vector2.one;
        public Vector2 mainTextureOffset = Vector2.zero;
    }

    public class PhysicMaterial : Object
    {
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
        public Vector2[] uv = new Vector2[0];
        public Vector3[] normals = new Vector3[0];
        public Bounds bounds;

        public void RecalculateBounds()
        {
            if (vertices.Length == 0)
            {
                bounds = new Bounds(Vector3.zero, Vector3.zero);
                return;
            }
            Vector3 min = vertices[0], max = vertices[0];
            foreach (Vector3 v in vertices)
            {
                min = Vector3.Min(min, v);
                max = Vector3.Max(max, v);
            }
            bounds = new Bounds((min + max) * 0.5f, max - min);
        }

        public void RecalculateNormals()
        {
            Vector3[] n = new Vector3[vertices.Length];
            for (int i = 0; i + 2 < triangles.Length; i += 3)
            {
                Vector3 a = vertices[triangles[i]], b = vertices[triangles[i + 1]], c = vertices[triangles[i + 2]];
                Vector3 face = Vector3.Cross(b - a, c - a);
                n[triangles[i]] += face;
                n[triangles[i + 1]] += face;
                n[triangles[i + 2]] += face;
            }
            for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
            normals = n;
        }

        internal override Object CloneObject()
        {
            Mesh m = (Mesh)base.CloneObject();
            m.vertices = (Vector3[])vertices.Clone();
            m.triangles = (int[])triangles.Clone();
            m.uv = (Vector2[])uv.Clone();
            m.normals = (Vector3[])normals.Clone();
            return m;
        }

        // the primitive shapes' meshes: boxes around their colliders (a plane is flat)
        internal static Mesh Primitive(PrimitiveType type)
        {
            Vector3 size = type == PrimitiveType.Plane ? new Vector3(10, 0, 10) : type == PrimitiveType.Capsule ? new Vector3(1, 2, 1) : Vector3.one;
            Mesh m = new Mesh { name = type.ToString() };
            Vector3 e = size * 0.5f;
            m.vertices = new Vector3[8];
            for (int i = 0; i < 8; i++) m.vertices[i] = new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z);
            m.triangles = new int[] { 0, 2, 1, 1, 2, 3, 4, 5, 6, 5, 7, 6, 0, 1, 4, 1, 5, 4, 2, 6, 3, 3, 6, 7, 0, 4, 2, 2, 4, 6, 1, 3, 5, 3, 7, 5 };
            m.uv = new Vector2[8];
            m.RecalculateBounds();
            m.RecalculateNormals();
            return m;
        }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        bool ownsMesh;

        // the filter's own mesh, copied from the shared one the first time it is asked for
        public Mesh mesh
        {
            get
            {
                if (!ownsMesh)
                {
                    sharedMesh = sharedMesh == null ? new Mesh() : (Mesh)sharedMesh.CloneObject();
                    ownsMesh = true;
                }
                return sharedMesh;
            }
            set
            {
                sharedMesh = value;
                ownsMesh = true;
            }
        }

        internal override void OnCloned()
        {
            ownsMesh = false;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial = new Material();
        bool ownsMaterial;

        // the renderer's own material, copied from the shared one the first time it is asked for
        public Material material
        {
            get
            {
                if (!ownsMaterial)
                {
                    sharedMaterial = (Material)Instantiate(sharedMaterial);
                    ownsMaterial = true;
                }
                return sharedMaterial;
            }
            set
            {
                sharedMaterial = value;
                ownsMaterial = true;
            }
        }

        internal override void OnCloned()
        {
            ownsMaterial = false;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Camera : Behaviour
    {
        public float depth;
        public float fieldOfView = 60;
        public Rect rect = new Rect(0, 0, 1, 1);

        public static Camera main
        {
            get
            {
                // Unity's Camera.main gives the first enabled camera tagged MainCamera, but this
                // takes the camera of any live object with that tag, whether or not the camera is
                // enabled.
                GameObject go = Engine.objects.Find(g => !g.destroyed && g.tag == "MainCamera" && g.GetComponent<Camera>() != null);
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        // a ray from the camera through a screen point (pixels, y up), perspective
        public Ray ScreenPointToRay(Vector3 pos)
        {
            // Unlike Unity, the ray starts at the camera's position rather than on its near plane.
            // rect is ignored, so the whole screen is the viewport, and pos.z has no effect.
            float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.PI / 180);
            float aspect = (float)Screen.width / Screen.height;
            Vector3 local = new Vector3((pos.x / Screen.width * 2 - 1) * h * aspect, (pos.y / Screen.height * 2 - 1) * h, 1);
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    public enum LightType { Spot, Directional, Point }

    public class Light : Behaviour
    {
        public LightType type = LightType.Point;
        public float range = 10;
        public Color color = Color.white;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public float pitch = 1;
        public bool loop;

        public void Play()
        {
        }
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
        public float emissionRate = 10;
    }

    public static class LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "player", "shots" };

        public static int NameToLayer(string layerName)
        {
            return Array.IndexOf(names, layerName);
        }

        // stands for the project's physics settings: colliders on these two layers never meet
        static readonly int player = NameToLayer("player"), shots = NameToLayer("shots");

        internal static bool Meet(int a, int b)
        {
            return !(a == player && b == shots || a == shots && b == player);
        }
    }
}
