// Stand-in for UnityEngine.Object, written for this project: names, Unity's "destroyed equals null" rule,
// Instantiate (clones a hierarchy and points its references at the clone) and Destroy at frame end.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int _nextId;
        readonly int _instanceId = ++_nextId;
        internal bool _destroyed;
        string _name = "";

        public virtual string name { get { return _name; } set { _name = value ?? ""; } }
        public HideFlags hideFlags { get; set; }

        public int GetInstanceID() { return _instanceId; }

        /// <summary>
        /// Unity writes the full type name here, as in "Cube (UnityEngine.GameObject)"; this stub
        /// uses GetType().Name, so the namespace is left out.
        /// </summary>
        public override string ToString() { return name + " (" + GetType().Name + ")"; }
        public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && _destroyed); }
        public override int GetHashCode() { return _instanceId; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o._destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        // ---- Destroy ----
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            if (t > 0f) { Host.Schedule(Time.time + t, () => Destroy(obj, 0f)); return; }
            Host.QueueDestroy(obj);
        }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject._dontDestroy = true;
        }

        // ---- Find ----
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (T o in FindObjectsOfType<T>()) return o;
            return null;
        }
        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in Host.LiveObjects(type, false)) return o;
            return null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> list = new List<T>();
            foreach (Object o in Host.LiveObjects(typeof(T), false)) list.Add((T)o);
            return list.ToArray();
        }

        // ---- Instantiate ----
        public static T Instantiate<T>(T original) where T : Object { return (T)CloneObject(original, null, false, null, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)CloneObject(original, parent, false, null, null); }
        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object { return (T)CloneObject(original, parent, instantiateInWorldSpace, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)CloneObject(original, null, true, position, rotation); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)CloneObject(original, parent, true, position, rotation); }
        public static Object Instantiate(Object original) { return CloneObject(original, null, false, null, null); }
        public static Object Instantiate(Object original, Transform parent) { return CloneObject(original, parent, false, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return CloneObject(original, null, true, position, rotation); }

        static Object CloneObject(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType());
                CopyFields(original, copy, new Dictionary<object, object>(), true);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject clone;
            using (Host.SuspendLifecycle())
            {
                clone = CloneHierarchy(srcGo, map);
                foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
                    if (pair.Key is Component src && !(src is Transform))
                        CopyFields(src, pair.Value, map, Host.IsEngineType(src.GetType()));
                clone.name = srcGo.name + "(Clone)";
                Transform t = clone.transform;
                if (position.HasValue)
                {
                    t.SetParent(parent, false);
                    t.position = position.Value;
                    t.rotation = rotation.Value;
                }
                else
                {
                    Vector3 lp = t.localPosition; Quaternion lr = t.localRotation;
                    t.SetParent(parent, false);
                    if (worldSpace && parent != null) { t.position = lp; t.rotation = lr; }
                }
            }
            Host.Activate(clone);
            return map[original] as Object;
        }

        static GameObject CloneHierarchy(GameObject src, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(src.name, src.transform is RectTransform);
            go._activeSelf = src._activeSelf;
            go.layer = src.layer;
            go.tag = src.tag;
            map[src] = go;
            src.transform.CopyLocalTo(go.transform);
            map[src.transform] = go.transform;
            foreach (Component c in src._components)
            {
                if (c is Transform) continue;
                Component copy = go.AddComponentInternal(c.GetType());
                map[c] = copy;
            }
            for (int i = 0; i < src.transform.childCount; i++)
            {
                GameObject child = CloneHierarchy(src.transform.GetChild(i).gameObject, map);
                child.transform.SetParent(go.transform, false);
            }
            return go;
        }

        internal static bool IsSerialized(FieldInfo f, bool engineType)
        {
            if (f.IsStatic || f.IsLiteral || f.IsInitOnly) return false;
            if (f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            if (typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
            return engineType || f.IsPublic || f.IsDefined(typeof(SerializeField), false);
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map, bool engineType)
        {
            for (Type t = src.GetType(); t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!IsSerialized(f, engineType || Host.IsEngineType(t))) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map, engineType));
                }
            }
        }

        static object CopyValue(object value, Dictionary<object, object> map, bool engineType)
        {
            // A null field stays null in the clone; Unity's serializer instead fills a null field
            // of a [Serializable] class type with a new instance.
            if (value == null) return null;
            object mapped;
            if (value is Object uo) return map.TryGetValue(uo, out mapped) ? mapped : value;
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string || type.IsValueType) return value;
            if (type.IsArray)
            {
                Array a = (Array)value;
                Array copy = Array.CreateInstance(type.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map, engineType), i);
                return copy;
            }
            if (value is IList list && type.IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list) copy.Add(CopyValue(item, map, engineType));
                return copy;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && type.GetConstructor(Type.EmptyTypes) != null)
            {
                object copy = Activator.CreateInstance(type);
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (IsSerialized(f, engineType || Host.IsEngineType(t))) f.SetValue(copy, CopyValue(f.GetValue(value), map, engineType));
                return copy;
            }
            // Any other reference, such as a Dictionary or an instance of a class without
            // [Serializable], is shared with the source; Unity does not serialize such fields, so
            // its clones keep their own initial values instead.
            return value;
        }
    }

    [Flags]
    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }
}
