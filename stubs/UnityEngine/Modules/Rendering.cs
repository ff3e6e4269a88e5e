// Stand-in for Unity's rendering types (Renderer, MeshRenderer, SkinnedMeshRenderer, Material, Shader, Texture,
// Texture2D, RenderTexture, Sprite, Light, Camera, GeometryUtility) and the immediate-mode drawing APIs
// (Gizmos, GL, Graphics, GUI, GUIStyle, GUIContent, GUISkin), MaterialPropertyBlock and UnityEngine.Rendering's
// CommandBuffer and RenderTargetIdentifier. Values are kept; nothing is drawn.
// Camera projects with a plain perspective projection over Screen.width x Screen.height. At the end of each frame a
// renderer whose bounds come into an enabled camera's view gets OnBecameVisible on its object, and OnBecameInvisible
// when they leave every camera's view.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Shader : Object
    {
        /// <summary>
        /// Every name gives a new Shader in this stub, unlike Unity, where Shader.Find returns null
        /// when no shader by that name exists.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Shader shader { get; set; }
        public Material(Shader shader) { this.shader = shader; }
    }

    public class MaterialPropertyBlock
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0f;
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }
    }

    public class Sprite : Object { }

    public class Renderer : Component
    {
        bool m_Enabled = true;
        Material[] m_Materials = new Material[0];
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        /// <summary>
        /// The getter hands back the first material itself in this stub, unlike Unity, where
        /// Renderer.material makes a copy of that material for this renderer and returns the copy.
        /// </summary>
        public Material material { get => m_Materials.Length > 0 ? m_Materials[0] : null; set => m_Materials = new[] { value }; }
        /// <summary>
        /// These bounds are a box centred on the transform with lossyScale as its size, unlike
        /// Unity, where the bounds are the world-space box around the mesh that is drawn, so
        /// visibility changes can come at other camera positions than in Unity.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
        internal bool m_Visible;

        // the renderers in active objects, which the cameras' end of frame looks at, kept as the cameras are
        internal static readonly List<Renderer> live = new List<Renderer>();
        static Renderer() { Engine.Resetting += live.Clear; }
        internal override void CoreEnable() { if (!live.Contains(this)) live.Add(this); }
        internal override void CoreDisable() => live.Remove(this);
        internal override void CoreDestroy() => live.Remove(this);
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
    }

    public class Camera : Behaviour
    {
        static readonly List<Camera> cameras = new List<Camera>();
        static Camera() { Engine.Resetting += cameras.Clear; Engine.FrameEnded += Render; }
        internal override void CoreEnable() { if (!cameras.Contains(this)) cameras.Add(this); }
        internal override void CoreDisable() => cameras.Remove(this);
        internal override void CoreDestroy() => cameras.Remove(this);

        public static Camera main
        {
            get
            {
                cameras.RemoveAll(c => c == null);
                foreach (var c in cameras)
                    if (c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        // what rendering tells the scripts: which renderers came into the cameras' view and which left it
        static void Render()
        {
            cameras.RemoveAll(c => c == null);
            var views = cameras.Select(GeometryUtility.CalculateFrustumPlanes).ToList();
            foreach (var r in Renderer.live.ToList())
            {
                bool inView = r.enabled && views.Any(v => GeometryUtility.TestPlanesAABB(v, r.bounds));
                if (inView == r.m_Visible) continue;
                r.m_Visible = inView;
                r.gameObject.SendMessage(inView ? "OnBecameVisible" : "OnBecameInvisible", null, SendMessageOptions.DontRequireReceiver);
            }
        }

        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
        public float aspect => (float)Screen.width / Screen.height;

        float TanHalf => Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float hy = l.z * TanHalf;
            if (Mathf.Abs(hy) < 1e-8f) hy = 1e-8f;
            float hx = hy * aspect;
            return new Vector3(0.5f + 0.5f * l.x / hx, 0.5f + 0.5f * l.y / hy, l.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float hy = position.z * TanHalf;
            float hx = hy * aspect;
            var l = new Vector3((position.x - 0.5f) * 2f * hx, (position.y - 0.5f) * 2f * hy, position.z);
            return transform.position + transform.rotation * l;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) =>
            ViewportToWorldPoint(new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z));

        public Vector3 ScreenToViewportPoint(Vector3 position) => new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z);

        public Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 near = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            Vector3 far = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane + 1f));
            // The ray here starts at the camera position, unlike Unity, where it starts on the
            // near clip plane; its direction is the same, since it comes from two points on the
            // one line through the viewport point.
            return new Ray(transform.position, far - near);
        }

        public Ray ScreenPointToRay(Vector3 position) => ViewportPointToRay(ScreenToViewportPoint(position));
    }

    public static class GeometryUtility
    {
        public static Plane[] CalculateFrustumPlanes(Camera camera)
        {
            Vector3 p = camera.transform.position;
            Vector3 fwd = camera.transform.forward;
            float n = camera.nearClipPlane, f = camera.farClipPlane;
            Vector3 bl = camera.ViewportToWorldPoint(new Vector3(0, 0, f)), br = camera.ViewportToWorldPoint(new Vector3(1, 0, f));
            Vector3 tl = camera.ViewportToWorldPoint(new Vector3(0, 1, f)), tr = camera.ViewportToWorldPoint(new Vector3(1, 1, f));
            Vector3 nbl = camera.ViewportToWorldPoint(new Vector3(0, 0, n)), nbr = camera.ViewportToWorldPoint(new Vector3(1, 0, n));
            Vector3 ntl = camera.ViewportToWorldPoint(new Vector3(0, 1, n)), ntr = camera.ViewportToWorldPoint(new Vector3(1, 1, n));
            Vector3 inside = p + fwd * ((n + f) * 0.5f);
            var planes = new[] { new Plane(nbl, ntl, tl), new Plane(nbr, br, tr), new Plane(nbl, bl, br), new Plane(ntl, ntr, tr), new Plane(fwd, p + fwd * n), new Plane(-fwd, p + fwd * f) };
            for (int i = 0; i < planes.Length; i++)
                if (planes[i].GetDistanceToPoint(inside) < 0f) planes[i] = new Plane(-planes[i].normal, -planes[i].distance);
            return planes;
        }

        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
        {
            foreach (var pl in planes)
            {
                Vector3 n = pl.normal, c = bounds.center, e = bounds.extents;
                float r = e.x * Mathf.Abs(n.x) + e.y * Mathf.Abs(n.y) + e.z * Mathf.Abs(n.z);
                if (pl.GetDistanceToPoint(c) < -r) return false;
            }
            return true;
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawIcon(Vector3 center, string name, bool allowScaling = true) { }
    }

    public static class GL
    {
        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void LoadPixelMatrix(float left, float right, float bottom, float top) { }
    }

    public static class Graphics
    {
        public static void DrawTexture(Rect screenRect, Texture texture) { }
    }

    public class GUIContent
    {
        public string text { get; set; }
        public GUIContent(string text) { this.text = text; }
    }

    public class GUIStyle
    {
        public GUIStyle() { }
        /// <summary>
        /// The style passed in is ignored in this stub, unlike Unity, which copies that style's
        /// settings into the new one.
        /// </summary>
        public GUIStyle(GUIStyle other) { }
        /// <summary>
        /// Size is a fixed 7 units a character by 16 units high in this stub, unlike Unity, which
        /// measures the content with the style's font; for example "Hello" gives 35 by 16, and null
        /// text gives 0 by 16.
        /// </summary>
        public Vector2 CalcSize(GUIContent content) => new Vector2((content?.text?.Length ?? 0) * 7f, 16f);
    }

    public class GUISkin : Object
    {
        public GUIStyle label { get; set; } = new GUIStyle();
    }

    public static class GUI
    {
        public static Color color { get; set; } = Color.white;
        public static GUISkin skin { get; set; } = new GUISkin();
        public static void Label(Rect position, GUIContent content) { }
    }
}

namespace UnityEngine.Rendering
{
    public class CommandBuffer { }
    public struct RenderTargetIdentifier { }
}
