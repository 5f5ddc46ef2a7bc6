// Stand-in for UnityEngine.Component and Behaviour, written for this project.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject _gameObject;

        public GameObject gameObject { get { return _gameObject; } }
        public Transform transform { get { return _gameObject.transform; } }
        /// <summary>
        /// With no GameObject, the name is kept on the component itself. In Unity every component
        /// has a GameObject, so the name always goes to that GameObject.
        /// </summary>
        public override string name { get { return _gameObject != null ? _gameObject.name : base.name; } set { if (_gameObject != null) _gameObject.name = value; else base.name = value; } }
        public string tag { get { return _gameObject.tag; } set { _gameObject.tag = value; } }
        public bool CompareTag(string tag) { return _gameObject.tag == tag; }

        public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return _gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>() { return _gameObject.GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                Host.EnabledChanged(this);
            }
        }
        public bool isActiveAndEnabled { get { return m_Enabled && _gameObject != null && _gameObject.activeInHierarchy; } }
    }
}
