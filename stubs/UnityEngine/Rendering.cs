// Engine stand-in: cameras, meshes, colliders and raycasts, renderers, materials, textures, the
// animator and the phone's camera. Nothing is drawn: the frame read back is blank.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StbImageWriteSharp;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        // The active camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                // The Camera's enabled flag is not checked here, unlike Unity, which returns only
                // an enabled camera with this tag.
                GameObject go = Host.objects.Find(o => o.tag == "MainCamera" && o.activeInHierarchy && o.GetComponent<Camera>() != null);
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float t = (float)Math.Tan(fieldOfView * Math.PI / 360);
            float aspect = (float)Screen.width / Screen.height;
            Vector3 d = new Vector3((2 * position.x / Screen.width - 1) * t * aspect, (2 * position.y / Screen.height - 1) * t, 1);
            return new Ray(transform.position, transform.rotation * d);
        }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
        public Color[] colors = new Color[0];
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    public class Collider : Component { }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public int triangleIndex;
        public float distance;
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        // The nearest triangle of an active MeshCollider's mesh that the ray meets.
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit { distance = float.MaxValue };
            foreach (GameObject go in Host.objects)
            {
                MeshCollider mc = go.GetComponent<MeshCollider>();
                if (!go.activeInHierarchy || mc == null || mc.sharedMesh == null)
                {
                    continue;
                }
                Transform t = go.transform;
                Vector3[] v = mc.sharedMesh.vertices.Select(p => t.position + t.rotation * Vector3.Scale(t.lossyScale, p)).ToArray();
                int[] tri = mc.sharedMesh.triangles;
                for (int i = 0; i + 2 < tri.Length; i += 3)
                {
                    float d = Intersect(ray, v[tri[i]], v[tri[i + 1]], v[tri[i + 2]]);
                    if (d >= 0 && d < hit.distance)
                    {
                        hit = new RaycastHit { collider = mc, triangleIndex = i / 3, distance = d };
                    }
                }
            }
            return hit.collider != null;
        }

        static float Intersect(Ray ray, Vector3 a, Vector3 b, Vector3 c)
        {
            Vector3 e1 = b - a, e2 = c - a;
            Vector3 p = Vector3.Cross(ray.direction, e2);
            float det = Vector3.Dot(e1, p);
            if (Math.Abs(det) < 1e-8f)
            {
                return -1;
            }
            Vector3 s = ray.origin - a;
            float u = Vector3.Dot(s, p) / det;
            Vector3 q = Vector3.Cross(s, e1);
            float w = Vector3.Dot(ray.direction, q) / det;
            return u < 0 || w < 0 || u + w > 1 ? -1 : Vector3.Dot(e2, q) / det;
        }
    }

    public class SkinnedMeshRenderer : Component
    {
        public Mesh sharedMesh;

        public void BakeMesh(Mesh mesh)
        {
            // The shared mesh's arrays are copied as they stand, unlike Unity, which bakes the
            // vertices in the skinned pose of the moment.
            mesh.vertices = (Vector3[])sharedMesh.vertices.Clone();
            mesh.triangles = (int[])sharedMesh.triangles.Clone();
            mesh.colors = (Color[])sharedMesh.colors.Clone();
        }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader of that name, unlike Unity, which returns null for a shader
        /// it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Shader shader;
        Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Material(Shader shader) { this.shader = shader; }

        public Texture GetTexture(string name)
        {
            Texture t;
            return textures.TryGetValue(name, out t) ? t : null;
        }

        public void SetTexture(string name, Texture value) { textures[name] = value; }
    }

    public class MeshRenderer : Component
    {
        Material mat;

        // Never null: a renderer starts with a standard material over a blank texture of its name.
        public Material material
        {
            get
            {
                if (mat == null)
                {
                    mat = new Material(Shader.Find("Standard"));
                    mat.SetTexture("_MainTex", new Texture2D(1, 1) { name = name });
                }
                return mat;
            }
            set { mat = value; }
        }

        /// <summary>
        /// Gives the very object that material does, unlike Unity, where reading material gives the
        /// renderer its own copy and sharedMaterial returns the shared one uncopied.
        /// </summary>
        public Material sharedMaterial { get { return material; } }

        internal override string Describe()
        {
            Texture t = material.GetTexture("_MainTex");
            return "MeshRenderer " + material.shader.name + " " + (t == null ? "none" : t.name);
        }
    }

    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public enum TextureFormat { RGB24 }

    public class Texture2D : Texture
    {
        byte[] pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGB24, false) { }

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 3];
        }

        // The renderer stand-in draws nothing: the frame read back is blank.
        public void ReadPixels(Rect source, int destX, int destY) { Array.Clear(pixels, 0, pixels.Length); }

        public void Apply() { }

        public byte[] EncodeToJPG(int quality)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                new ImageWriter().WriteJpg(pixels, width, height, ColorComponents.RedGreenBlue, ms, quality);
                return ms.ToArray();
            }
        }
    }

    public struct WebCamDevice
    {
        public string name;
    }

    // The phone's camera stand-in: one device, that plays or stops.
    public class WebCamTexture : Texture
    {
        public string deviceName;
        public bool isPlaying;

        public static WebCamDevice[] devices { get { return new[] { new WebCamDevice { name = "stand-in camera" } }; } }

        public void Play() { isPlaying = true; }

        public void Stop() { isPlaying = false; }
    }

    public struct AnimatorStateInfo { }

    // Keeps its parameters; nothing is animated.
    public class Animator : Behaviour
    {
        SortedDictionary<string, float> parameters = new SortedDictionary<string, float>();

        public void SetInteger(string name, int value) { parameters[name] = value; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public int GetInteger(string name) { return (int)GetFloat(name); }

        public float GetFloat(string name)
        {
            float v;
            return parameters.TryGetValue(name, out v) ? v : 0;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }

        internal override string Describe()
        {
            return "Animator" + string.Concat(parameters.Select(p => " " + p.Key + "=" + p.Value.ToString(System.Globalization.CultureInfo.InvariantCulture)));
        }
    }

    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor;
    }

    public class GUIStyle
    {
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public class Sprite : Object { }

    public class TextMesh : Component { }
}
