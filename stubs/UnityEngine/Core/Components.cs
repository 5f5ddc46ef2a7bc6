// Stand-in for UnityEngine's rendering, animation and audio components and assets, written for this project.
// Nothing is drawn or heard: they keep the state the game sets and reads (parameters, materials, clips).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
    }
    public sealed class Sprite : Object
    {
    }
    public class Shader : Object
    {
    }
    public class Material : Object
    {
        readonly Dictionary<string, object> _props = new Dictionary<string, object>();
        public Material() { }
        public Material(Material source)
        {
            name = source.name; shader = source.shader; color = source.color;
            mainTexture = source.mainTexture; mainTextureOffset = source.mainTextureOffset;
            foreach (KeyValuePair<string, object> p in source._props) _props[p.Key] = p.Value;
        }
        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
        public Vector2 mainTextureOffset { get; set; }
        public void SetTexture(string name, Texture value) { _props[name] = value; if (name == "_MainTex") mainTexture = value; }
    }

    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] Material m_Material;
        [NonSerialized] bool _instanced;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        /// <summary>As the engine does, reading the material gives this renderer its own copy.</summary>
        public Material material
        {
            get
            {
                if (m_Material == null) m_Material = new Material();
                if (!_instanced) { m_Material = new Material(m_Material) { name = m_Material.name + " (Instance)" }; _instanced = true; }
                return m_Material;
            }
            set { m_Material = value; _instanced = true; }
        }
        public int sortingOrder { get; set; }
    }
    public class MeshRenderer : Renderer { }
    public sealed class SpriteRenderer : Renderer
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] Color m_Color = Color.white;
        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public Color color { get { return m_Color; } set { m_Color = value; } }
    }

    /// <summary>Keeps its parameters and triggers; a trigger stays set until the state machine (none here) or ResetTrigger consumes it.</summary>
    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, float> _floats = new Dictionary<string, float>();
        [NonSerialized] readonly Dictionary<string, int> _ints = new Dictionary<string, int>();
        [NonSerialized] readonly HashSet<string> _triggers = new HashSet<string>();
        public float speed { get; set; } = 1f;
        /// <summary>The last state started by Play or the last trigger set (what the host shows).</summary>
        public string CurrentState { get; private set; } = "";
        public void SetFloat(string name, float value) { _floats[name] = value; }
        public void SetInteger(string name, int value) { _ints[name] = value; }
        public void SetTrigger(string name) { _triggers.Add(name); CurrentState = name; }
    }

    public sealed class Animation : Behaviour
    {
        [NonSerialized] string _playing;
        /// <summary>
        /// Play only records the name and always returns true, and nothing plays. Unity's Play
        /// returns false when no clip of that name exists.
        /// </summary>
        public bool Play(string animation) { _playing = animation; return true; }
    }

    public sealed class AudioClip : Object
    {
    }
    public sealed class AudioListener : Behaviour
    {
    }

    /// <summary>
    /// This curve keeps no keys and has nothing to evaluate, unlike Unity's AnimationCurve, which
    /// stores keyframes and evaluates them.
    /// </summary>
    [Serializable]
    public class AnimationCurve
    {
        public AnimationCurve() { }
    }

    /// <summary>A camera looking down its forward axis; screen points map through a plain perspective projection.</summary>
    public sealed class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        public static Camera main
        {
            get
            {
                foreach (Camera c in Host.All<Camera>()) if (c.enabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        float HalfHeightAt(float z) { return orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = HalfHeightAt(local.z);
            if (Mathf.Approximately(h, 0f)) h = 0.0001f;
            float x = (local.x / (h * aspect) + 1f) * 0.5f * Screen.width;
            float y = (local.y / h + 1f) * 0.5f * Screen.height;
            return new Vector3(x, y, local.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float h = HalfHeightAt(position.z);
            Vector3 local = new Vector3((position.x / Screen.width * 2f - 1f) * h * aspect, (position.y / Screen.height * 2f - 1f) * h, position.z);
            return transform.position + transform.rotation * local;
        }
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 far = ScreenToWorldPoint(new Vector3(position.x, position.y, 1f));
            // Rays here start at the camera position, also for orthographic cameras. Unity's rays
            // start on the near plane and run parallel when the camera is orthographic.
            return new Ray(transform.position, far - transform.position);
        }
    }

    public enum KeyCode { None = 0, Space = 32, A = 97, Escape = 27, Return = 13, BackQuote = 96 }
}
