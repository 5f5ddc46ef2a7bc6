// Stand-in for UnityEngine.GameObject, written for this project: the component tree, activation with the
// lifecycle calls it triggers, tags and layers, Find, SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps the component list with the Transform first, works out activity by walking the parent
    /// chain, and passes activation changes, added components and messages to Host, which runs the
    /// lifecycle calls. Objects made while Host builds an asset are flagged and never count as
    /// active in the hierarchy.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        internal bool _asset;
        internal bool _dontDestroy;
        Transform _transform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool rect)
        {
            this.name = name;
            _asset = Host.BuildingAsset;
            _transform = rect ? new RectTransform() : new Transform();
            _transform._gameObject = this;
            _components.Add(_transform);
            Host.Register(this);
        }

        public Transform transform { get { return _transform; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any int is stored here, while Unity logs an error for a layer outside 0 to 31.
        /// </summary>
        public int layer { get; set; }
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get { return _activeSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                if (_destroyed || _asset) return false;
                for (Transform t = _transform; t != null; t = t.parent)
                    if (!t.gameObject._activeSelf) return false;
                return true;
            }
        }

        internal void ReplaceTransform(Transform t)
        {
            _components[_components.IndexOf(_transform)] = t;
            _transform = t;
            t._gameObject = this;
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            bool wasActive = activeInHierarchy;
            _activeSelf = value;
            bool isActive = activeInHierarchy;
            if (!wasActive && isActive) Host.Activate(this);
            else if (wasActive && !isActive) Host.Deactivate(this);
        }

        public bool CompareTag(string t) { return tag == t; }

        // ---- components ----
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = AddComponentInternal(type);
            Host.ComponentAdded(c);
            return c;
        }
        internal Component AddComponentInternal(Type type)
        {
            if (type == typeof(RectTransform))
            {
                if (!(_transform is RectTransform))
                {
                    RectTransform rt = new RectTransform();
                    _transform.CopyLocalTo(rt);
                    _transform.MoveChildrenTo(rt);
                    ReplaceTransform(rt);
                }
                return _transform;
            }
            if (typeof(Transform).IsAssignableFrom(type)) return _transform;
            Component c = (Component)Activator.CreateInstance(type, true);
            c._gameObject = this;
            _components.Add(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in _components)
                if (!c._destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public Component GetComponent(string type)
        {
            foreach (Component c in _components)
                if (!c._destroyed && c.GetType().Name == type) return c;
            return null;
        }
        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in _components)
                if (!c._destroyed && c is T t) list.Add(t);
            return list.ToArray();
        }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy && !go._asset) return;
            if (!includeInactive && go._asset && !go._activeSelf) return;
            foreach (Component c in go._components)
                if (!c._destroyed && c is T t) list.Add(t);
            for (int i = 0; i < go._transform.childCount; i++)
                Collect(go._transform.GetChild(i).gameObject, includeInactive, list);
        }
        /// <summary>
        /// Parents are searched whether active or not, while Unity's version without
        /// includeInactive skips inactive objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = _transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        // ---- messages ----
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            // Behaviours are reached even when the object is inactive, while Unity sends no
            // message to inactive objects.
            if (!Host.Send(this, methodName, value, false) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // ---- find ----
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            string path = name.TrimStart('/');
            string[] parts = path.Split('/');
            foreach (GameObject root in Host.SceneRoots())
            {
                if (!root.activeInHierarchy) continue;
                if (parts.Length > 1 || name.StartsWith("/"))
                {
                    if (root.name != parts[0]) continue;
                    if (parts.Length == 1) return root;
                    Transform t = root.transform.Find(path.Substring(parts[0].Length + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                else
                {
                    GameObject found = FindByName(root, name);
                    if (found != null) return found;
                }
            }
            return null;
        }
        static GameObject FindByName(GameObject go, string name)
        {
            if (!go.activeInHierarchy) return null;
            if (go.name == name) return go;
            for (int i = 0; i < go._transform.childCount; i++)
            {
                GameObject found = FindByName(go._transform.GetChild(i).gameObject, name);
                if (found != null) return found;
            }
            return null;
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
