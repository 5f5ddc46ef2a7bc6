// Stand-in for UnityEngine's rendering, animation and audio components and assets, written for this project.
// Nothing is drawn or heard: they keep the state the game sets and reads (parameters, materials, clips).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; set; } = 1;
        public int height { get; set; } = 1;
    }
    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }
    public sealed class Sprite : Object
    {
        public Texture2D texture { get; set; }
        public Rect rect { get; set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect }; }
    }
    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }
    public class Material : Object
    {
        readonly Dictionary<string, object> _props = new Dictionary<string, object>();
        public Material() { }
        public Material(Shader shader) { this.shader = shader; }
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
        public Texture GetTexture(string name) { object v; return _props.TryGetValue(name, out v) ? v as Texture : null; }
        public void SetColor(string name, Color value) { _props[name] = value; if (name == "_Color") color = value; }
        public void SetFloat(string name, float value) { _props[name] = value; }
        public float GetFloat(string name) { object v; return _props.TryGetValue(name, out v) ? (float)v : 0f; }
    }

    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] Material m_Material;
        [NonSerialized] bool _instanced;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool isVisible { get { return m_Enabled && gameObject.activeInHierarchy; } }
        public Material sharedMaterial { get { return m_Material; } set { m_Material = value; _instanced = false; } }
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
        public Material[] materials { get { return new[] { material }; } set { if (value.Length > 0) material = value[0]; } }
        public int sortingOrder { get; set; }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public sealed class SpriteRenderer : Renderer
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] Color m_Color = Color.white;
        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public Color color { get { return m_Color; } set { m_Color = value; } }
    }

    public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }

    /// <summary>Keeps its parameters and triggers; a trigger stays set until the state machine (none here) or ResetTrigger consumes it.</summary>
    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, float> _floats = new Dictionary<string, float>();
        [NonSerialized] readonly Dictionary<string, int> _ints = new Dictionary<string, int>();
        [NonSerialized] readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();
        [NonSerialized] readonly HashSet<string> _triggers = new HashSet<string>();
        public float speed { get; set; } = 1f;
        public bool applyRootMotion { get; set; }
        /// <summary>The last state started by Play or the last trigger set (what the host shows).</summary>
        public string CurrentState { get; private set; } = "";
        public void SetFloat(string name, float value) { _floats[name] = value; }
        public float GetFloat(string name) { float v; return _floats.TryGetValue(name, out v) ? v : 0f; }
        public void SetInteger(string name, int value) { _ints[name] = value; }
        public int GetInteger(string name) { int v; return _ints.TryGetValue(name, out v) ? v : 0; }
        public void SetBool(string name, bool value) { _bools[name] = value; }
        public bool GetBool(string name) { bool v; return _bools.TryGetValue(name, out v) && v; }
        public void SetTrigger(string name) { _triggers.Add(name); CurrentState = name; }
        public void ResetTrigger(string name) { _triggers.Remove(name); }
        public bool IsTriggerSet(string name) { return _triggers.Contains(name); }
        public void Play(string stateName) { CurrentState = stateName; }
        public void Play(string stateName, int layer, float normalizedTime = 0f) { CurrentState = stateName; }
        public void CrossFade(string stateName, float duration) { CurrentState = stateName; }
    }

    public sealed class Animation : Behaviour
    {
        [NonSerialized] string _playing;
        public bool isPlaying { get { return _playing != null; } }
        public bool Play() { _playing = ""; return true; }
        public bool Play(string animation) { _playing = animation; return true; }
        public bool IsPlaying(string name) { return _playing == name; }
        public void Stop() { _playing = null; }
    }

    public sealed class AudioClip : Object
    {
        public float length { get; set; }
    }
    public sealed class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }

    [Serializable]
    public class Keyframe
    {
        public float time, value;
        public Keyframe() { }
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys = new Keyframe[0];
        public AnimationCurve() { }
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0f;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (time <= keys[i].time)
                    return Mathf.Lerp(keys[i - 1].value, keys[i].value, Mathf.InverseLerp(keys[i - 1].time, keys[i].time, time));
            return keys[keys.Length - 1].value;
        }
        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
        }
    }

    /// <summary>A camera looking down its forward axis; screen points map through a plain perspective projection.</summary>
    public sealed class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public Color backgroundColor { get; set; }
        public int cullingMask { get; set; } = -1;
        public float depth { get; set; }
        public float aspect { get { return (float)Screen.width / Screen.height; } }
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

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
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 s = WorldToScreenPoint(position);
            return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
        }
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 far = ScreenToWorldPoint(new Vector3(position.x, position.y, 1f));
            return new Ray(transform.position, far - transform.position);
        }
    }

    public enum KeyCode { None = 0, Space = 32, A = 97, Escape = 27, Return = 13, BackQuote = 96 }
}
