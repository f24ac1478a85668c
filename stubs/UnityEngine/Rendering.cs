// Stands in for Unity's rendering parts the game's effects and touch code use: Camera, Mesh,
// MeshFilter, Renderer/MeshRenderer, Material and ShadowCastingMode. There is no renderer: they
// hold what is set on them and draw nothing; a camera's scripts hear OnPostRender each frame.
using System.Collections.Generic;

namespace UnityEngine
{
    // An orthographic camera of size 1 (as NGUI's UI camera): screen pixels map onto its view.
    public class Camera : Behaviour
    {
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float half = Screen.height / 2f;
            Vector3 offset = new Vector3((position.x - Screen.width / 2f) / half, (position.y - half) / half, position.z);
            return transform.position + transform.rotation * offset;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)), transform.rotation * new Vector3(0f, 0f, 1f));
        }

        // Each frame after LateUpdate, as Unity does once a camera has rendered: OnPostRender on the
        // scripts that sit on an enabled camera's object.
        internal static void Render(List<MonoBehaviour> running)
        {
            foreach (MonoBehaviour b in running)
            {
                Camera camera = b.GetComponent<Camera>();
                if (camera != null && camera.enabled)
                {
                    PlayerLoop.Call(b, "OnPostRender");
                }
            }
        }
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];

        public Vector2[] uv { get; set; } = new Vector2[0];

        public Color[] colors { get; set; } = new Color[0];

        public int[] triangles { get; set; } = new int[0];

        public void Clear()
        {
            vertices = new Vector3[0];
            uv = new Vector2[0];
            colors = new Color[0];
            triangles = new int[0];
        }

        public void MarkDynamic()
        {
        }
    }

    public sealed class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, object> m_Properties = new Dictionary<string, object>();

        public int renderQueue { get; set; } = 3000;

        /// <summary>
        /// True only for stored keys, so a texture name set by SetTextureOffset stays false; Unity
        /// answers from the shader.
        /// </summary>
        public bool HasProperty(string propertyName)
        {
            return m_Properties.ContainsKey(propertyName);
        }

        public Color GetColor(string propertyName)
        {
            object value;
            return m_Properties.TryGetValue(propertyName, out value) && value is Color ? (Color)value : new Color(0f, 0f, 0f, 0f);
        }

        public void SetTextureOffset(string propertyName, Vector2 offset)
        {
            m_Properties[propertyName + "_Offset"] = offset;
        }
    }

    public class Renderer : Component
    {
        private Material m_Material;

        public bool enabled { get; set; } = true;

        // Like Unity, each renderer gets its own material on first use.
        public Material material
        {
            get { return m_Material ?? (m_Material = new Material()); }
            set { m_Material = value; }
        }

        public Material sharedMaterial
        {
            // The same object as material, unlike Unity, where reading material gives the renderer
            // a copy of the shared one.
            get { return material; }
            set { m_Material = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
        public bool receiveShadows { get; set; } = true;

        public Rendering.ShadowCastingMode shadowCastingMode { get; set; } = Rendering.ShadowCastingMode.On;
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode
    {
        Off = 0,
        On = 1
    }
}
