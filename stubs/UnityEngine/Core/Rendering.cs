// Stand-in for Unity's drawing components and assets (nothing is drawn; the state the code sets is kept and read back).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        bool m_On = true;
        Material[] m_Shared = new Material[0];
        public bool enabled { get { return m_On; } set { m_On = value; } }
        public int lightmapIndex { get; set; } = -1;
        // On a placeholder (missing art) a renderer without materials gets a blank one when the code reads it.
        Material[] Shared
        {
            get
            {
                if (m_Shared.Length == 0 && !ReferenceEquals(m_GameObject, null) && m_GameObject.m_Placeholder) m_Shared = new[] { new Material { name = "Default-Material" } };
                return m_Shared;
            }
        }
        public Material sharedMaterial
        {
            get { return Shared.Length > 0 ? m_Shared[0] : null; }
            set { if (m_Shared.Length == 0) m_Shared = new Material[1]; m_Shared[0] = value; }
        }
        // Reading material(s) gives this renderer its own copies, as in Unity; a renderer with none gets its own blank one.
        public Material material
        {
            get
            {
                Material[] m = materials;
                if (m.Length == 0 || m[0] == null) sharedMaterial = new Material { name = "Default-Material", m_Owner = this };
                return m_Shared[0];
            }
            set { sharedMaterial = value; }
        }
        public Material[] materials
        {
            get
            {
                for (int i = 0; i < Shared.Length; i++)
                    if (m_Shared[i] != null && m_Shared[i].m_Owner != this) { m_Shared[i] = new Material(m_Shared[i]); m_Shared[i].m_Owner = this; }
                return (Material[])m_Shared.Clone();
            }
            set { m_Shared = value == null ? new Material[0] : (Material[])value.Clone(); }
        }
        /// <summary>
        /// Bounds ignore any mesh here, unlike Unity, which encloses the rendered geometry. The box
        /// is centred on the transform position and sized by the absolute lossy scale, so a scale
        /// of (2, -1, 3) gives a size of (2, 1, 3).
        /// </summary>
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
            }
        }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class LineRenderer : Renderer
    {
        [NonSerialized] internal List<Vector3> m_Positions = new List<Vector3>();
        internal float m_StartWidth = 1f, m_EndWidth = 1f;
        void SetVertexCount(int count)
        {
            while (m_Positions.Count < count) m_Positions.Add(Vector3.zero);
            if (m_Positions.Count > count) m_Positions.RemoveRange(count, m_Positions.Count - count);
        }
        /// <summary>
        /// An index past the end grows the list with zero points up to that index, unlike Unity,
        /// which reports an out-of-range index instead of resizing. For example, SetPosition(3, p)
        /// on an empty list leaves three zero points before p.
        /// </summary>
        public void SetPosition(int index, Vector3 position) { if (index >= m_Positions.Count) SetVertexCount(index + 1); m_Positions[index] = position; }
        public void SetWidth(float start, float end) { m_StartWidth = start; m_EndWidth = end; }
    }
    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
    }
    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
    }

    public class Material : Object
    {
        internal Renderer m_Owner;   // the renderer this material was instanced for
        [NonSerialized] Dictionary<string, object> m_Props = new Dictionary<string, object>();
        public Material(Material source)
        {
            if (source == null) return;
            shader = source.shader;
            renderQueue = source.renderQueue;
            m_Props = new Dictionary<string, object>(source.m_Props);
            name = source.name;
        }
        internal Material() { }
        internal override Object CloneAsset() { return new Material(this); }

        public Shader shader { get; set; }
        public int renderQueue { get; set; } = -1;
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        public bool HasProperty(string propertyName) { return m_Props.ContainsKey(propertyName); }
        T Get<T>(string n, T def) { object v; return m_Props.TryGetValue(n, out v) && v is T ? (T)v : def; }
        public void SetColor(string propertyName, Color color) { m_Props[propertyName] = color; }
        Color GetColor(string propertyName) { return Get(propertyName, Color.white); }
        public void SetFloat(string propertyName, float value) { m_Props[propertyName] = value; }
        float GetFloat(string propertyName) { return Get(propertyName, 0f); }
        public void SetVector(string propertyName, Vector4 vector) { m_Props[propertyName] = vector; }
        Vector4 GetVector(string propertyName) { return Get(propertyName, new Vector4(0f, 0f, 0f, 0f)); }
        public void SetTexture(string propertyName, Texture texture) { m_Props[propertyName] = texture; }
        Texture GetTexture(string propertyName) { return Get<Texture>(propertyName, null); }
    }

    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_Found = new Dictionary<string, Shader>();
        static readonly Dictionary<string, object> s_Globals = new Dictionary<string, object>();
        internal Shader() { }
        // Every shader name is known: there is no renderer to lack one.
        public static Shader Find(string name)
        {
            Shader s;
            if (!s_Found.TryGetValue(name, out s)) s_Found[name] = s = new Shader { name = name };
            return s;
        }
        public static void SetGlobalFloat(string propertyName, float value) { s_Globals[propertyName] = value; }
        public static void SetGlobalVector(string propertyName, Vector4 vec) { s_Globals[propertyName] = vec; }
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public int[] triangles { get; set; } = new int[0];
        public void Clear() { vertices = new Vector3[0]; uv = new Vector2[0]; triangles = new int[0]; }
        internal override Object CloneAsset() { Mesh m = new Mesh(); m.vertices = (Vector3[])vertices.Clone(); m.uv = (Vector2[])uv.Clone(); m.triangles = (int[])triangles.Clone(); return m; }
    }

    public sealed class MeshFilter : Component
    {
        Mesh m_Mesh;
        internal bool m_OwnMesh;
        public Mesh mesh
        {
            get
            {
                if (m_Mesh == null) { m_Mesh = new Mesh(); m_OwnMesh = true; }
                else if (!m_OwnMesh) { m_Mesh = (Mesh)m_Mesh.CloneAsset(); m_OwnMesh = true; }
                return m_Mesh;
            }
            set { m_Mesh = value; m_OwnMesh = true; }
        }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public TextureWrapMode wrapMode { get; set; }
    }

    public sealed class Texture2D : Texture
    {
        internal Texture2D() { }
    }

    public sealed class Font : Object
    {
        /// <summary>
        /// Does nothing here, unlike Unity, which adds the glyphs for these characters to the font
        /// texture.
        /// </summary>
        public void RequestCharactersInTexture(string characters) { }
    }

    public static class RenderSettings
    {
        public static Color fogColor { get; set; } = Color.gray;
    }

    public static class StaticBatchingUtility
    {
        /// <summary>
        /// Does nothing here, unlike Unity, which merges the static meshes under the root into
        /// batches.
        /// </summary>
        public static void Combine(GameObject staticBatchRoot) { }
    }

    public sealed class Camera : Behaviour
    {
        static readonly List<Camera> s_All = new List<Camera>();

        public float fieldOfView { get; set; } = 60f;
        internal float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public bool orthographic { get; set; }
        internal float orthographicSize { get; set; } = 5f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        internal float aspect { get { return Screen.height > 0 ? (float)Screen.width / Screen.height : 1f; } }

        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in s_All) if (c.m_EnableCalled && !c.m_Destroyed && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }
        internal override void OnEnabled() { s_All.Add(this); }
        internal override void OnDisabled() { s_All.Remove(this); }

        // Camera space: x right, y up, z forward from the camera (scale ignored).
        Vector3 ToView(Vector3 world)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (world - transform.position);
            float hh = orthographic ? orthographicSize : Mathf.Abs(p.z) * HalfTan;
            if (hh == 0f) hh = 1e-6f;
            return new Vector3(0.5f + p.x / (2f * hh * aspect), 0.5f + p.y / (2f * hh), p.z);
        }
        Vector3 FromView(Vector3 v)
        {
            float hh = orthographic ? orthographicSize : Mathf.Abs(v.z) * HalfTan;
            Vector3 p = new Vector3((v.x - 0.5f) * 2f * hh * aspect, (v.y - 0.5f) * 2f * hh, v.z);
            return transform.position + transform.rotation * p;
        }
        float HalfTan { get { return (float)Math.Tan(fieldOfView * 0.5 * Math.PI / 180.0); } }
        static float W { get { return Mathf.Max(1, Screen.width); } }
        static float H { get { return Mathf.Max(1, Screen.height); } }

        public Vector3 WorldToViewportPoint(Vector3 position) { return ToView(position); }
        public Vector3 ViewportToWorldPoint(Vector3 position) { return FromView(position); }
        public Vector3 WorldToScreenPoint(Vector3 position) { Vector3 v = ToView(position); return new Vector3(v.x * W, v.y * H, v.z); }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return FromView(new Vector3(position.x / W, position.y / H, position.z)); }
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            if (orthographic) return new Ray(near, transform.forward);
            Vector3 far = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane + 1f));
            return new Ray(near, (far - near).normalized);
        }
    }

    public class ParticleSystem : Component
    {
        internal bool m_Playing, m_Emitting = true;
        internal float m_Time;
        public float startSize { get; set; } = 1f;
        public float duration { get; set; } = 5f;
        public bool loop { get; set; } = true;
        public bool playOnAwake { get; set; } = true;
        public bool enableEmission { get { return m_Emitting; } set { m_Emitting = value; } }
        public bool isPlaying { get { return m_Playing; } }
        public float time { get { return m_Time; } set { m_Time = value; } }
        /// <summary>
        /// Always 0 here, since no particles are ever spawned, unlike Unity, which gives the number
        /// of live particles.
        /// </summary>
        public int particleCount { get { return 0; } }

        ParticleSystem[] Tree(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }
        public void Play() { Play(true); }
        public void Play(bool withChildren) { foreach (ParticleSystem p in Tree(withChildren)) { if (!p.m_Playing) p.m_Time = 0f; p.m_Playing = true; } }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { foreach (ParticleSystem p in Tree(withChildren)) p.m_Playing = false; }
        public void Clear() { Clear(true); }
        public void Clear(bool withChildren) { }
        public bool IsAlive() { return IsAlive(true); }
        public bool IsAlive(bool withChildren)
        {
            foreach (ParticleSystem p in Tree(withChildren)) if (p.m_Playing && (p.loop || p.m_Time < p.duration)) return true;
            return false;
        }

        internal override void OnEnabled() { if (playOnAwake && !m_Playing) Play(false); }
        internal override bool HasPhase(int phase) { return phase == PlayerLoop.EnginePhase; }
        internal override void RunPhase(int phase)
        {
            if (!m_Playing) return;
            m_Time += Time.deltaTime;
            if (!loop && m_Time >= duration) m_Playing = false;
        }
    }

    // Legacy particles (4.x): only what the code reads.
    public class ParticleEmitter : Component
    {
        public bool emit { get; set; } = true;
        /// <summary>
        /// Always 0 here, unlike Unity, which counts the emitter's live particles.
        /// </summary>
        public int particleCount { get { return 0; } }
    }
}
