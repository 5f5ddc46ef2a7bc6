// Builds scene objects the way a scene file fills them: a root object with a component, whose serialized
// fields get child objects carrying the fields' component types, recursively.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Play
{
    public static class SceneBuilder
    {
        /// <summary>How many elements an array or list field gets, by "Type.field"; fields not named here stay empty.</summary>
        public static readonly Dictionary<string, int> Counts = new Dictionary<string, int>();

        public static T Build<T>(string name) where T : Component { return (T)Build(typeof(T), name); }

        /// <summary>
        /// Returns whatever the action passed to Host.BuildScene assigned; if that action has not
        /// run, the result is null.
        /// </summary>
        public static Component Build(Type type, string name)
        {
            Component result = null;
            Host.BuildScene(() => result = Fill(new GameObject(name), type));
            return result;
        }

        /// <summary>Adds the component to the object and fills its serialized fields; call it inside Host.BuildScene.</summary>
        public static Component Fill(GameObject go, Type type) { return Fill(go, type, new List<Type>()); }

        /// <summary>
        /// path holds the types being filled above this one, so a type that refers back to itself
        /// is not built again. An existing component is reused, so filling the same object twice
        /// does not add a second component. Engine types are added but their fields are left alone.
        /// </summary>
        static Component Fill(GameObject go, Type type, List<Type> path)
        {
            Component c = go.GetComponent(type) ?? go.AddComponent(type);
            if (!IsEngine(type)) FillFields(c, type, go.transform, "", path);
            return c;
        }

        /// <summary>
        /// Walks from the type up to, but not including, MonoBehaviour. DeclaredOnly visits each
        /// field once, private fields of base classes included. Only public or [SerializeField]
        /// fields are filled, and not static, readonly, [HideInInspector] or [NonSerialized] ones.
        /// </summary>
        static void FillFields(object target, Type type, Transform parent, string prefix, List<Type> path)
        {
            path.Add(type);
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsStatic || f.IsInitOnly || f.IsDefined(typeof(HideInInspector), false) || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    object current = f.GetValue(target);
                    // A field that already holds a value is kept. A UnityEngine.Object is tested
                    // by its bool conversion, so a destroyed one counts as empty. Value-type
                    // fields are never null here, so they keep their defaults.
                    if (current is UnityEngine.Object existing ? (bool)existing : current != null) continue;
                    object value = Make(f.FieldType, parent, prefix + f.Name, t.Name + "." + f.Name, path);
                    // Make gives null for types it cannot build, and then the field is left as it
                    // was.
                    if (value != null) f.SetValue(target, value);
                }
            }
            // Removing the entry added at the start means sibling fields do not see each other as
            // ancestors.
            path.RemoveAt(path.Count - 1);
        }

        /// <summary>
        /// Child objects are named after the field path. Element i of an array or list gets name +
        /// i, so "_list" with a count of 12 makes "_list0" to "_list11".
        /// </summary>
        static object Make(Type t, Transform parent, string name, string key, List<Type> path)
        {
            if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type element = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                if (!Buildable(element)) return null;
                int count;
                Counts.TryGetValue(key, out count);
                IList list = t.IsArray ? (IList)Array.CreateInstance(element, count) : (IList)Activator.CreateInstance(t);
                for (int i = 0; i < count; i++)
                {
                    object item = Make(element, parent, name + i, null, path);
                    if (t.IsArray) list[i] = item; else list.Add(item);
                }
                return list;
            }
            if (t == typeof(GameObject)) return Child(parent, name);
            if (typeof(Component).IsAssignableFrom(t))
            {
                Type concrete = Concrete(t);
                // An abstract type with no chosen concrete type, or a type already being filled
                // higher up (A holds B, B holds A), is left null so the recursion stops.
                if (concrete == null || path.Contains(concrete)) return null;
                // A Transform field gets a bare child with no other component.
                if (t == typeof(Transform)) return Child(parent, name).transform;
                return Fill(Child(parent, name), concrete, path);
            }
            if (t.IsAbstract || t.GetConstructor(Type.EmptyTypes) == null) return null;
            // Other engine objects that have a parameterless constructor are created directly and
            // given the field's name.
            if (typeof(UnityEngine.Object).IsAssignableFrom(t))
            {
                UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(t);
                asset.name = name;
                return asset;
            }
            // the serializer gives every field of a [Serializable] class type an instance, its references filled like a component's
            if (!t.IsClass || !t.IsDefined(typeof(SerializableAttribute), false) || typeof(Delegate).IsAssignableFrom(t)) return null;
            object instance = Activator.CreateInstance(t);
            // A nested class's references use name + "_" as their prefix under the same parent: a
            // field "info" whose class holds a GameObject "icon" makes a child named "info_icon".
            if (!IsEngine(t) && !path.Contains(t)) FillFields(instance, t, parent, name + "_", path);
            return instance;
        }

        static bool Buildable(Type t)
        {
            // Decides whether array or list elements can be made at all; if not, the whole
            // collection field stays empty.
            return t == typeof(GameObject) || typeof(UnityEngine.Object).IsAssignableFrom(t) || (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !IsEngine(t));
        }

        static GameObject Child(Transform parent, string name)
        {
            GameObject child = new GameObject(name);
            // Under a RectTransform parent the child gets a RectTransform as well, so UI parents
            // always get UI children.
            if (parent is RectTransform) child.AddComponent<RectTransform>();
            // With worldPositionStays false, the child's local position, rotation and scale stay
            // at their defaults under the parent.
            child.transform.SetParent(parent, false);
            return child;
        }

        /// <summary>
        /// Non-abstract types map to themselves; four abstract engine types map to a fixed concrete
        /// type, and any other abstract type gives null.
        /// </summary>
        static Type Concrete(Type t)
        {
            if (!t.IsAbstract) return t;
            if (t == typeof(UnityEngine.UI.Graphic) || t == typeof(UnityEngine.UI.MaskableGraphic)) return typeof(UnityEngine.UI.Image);
            if (t == typeof(Collider)) return typeof(BoxCollider);
            if (t == typeof(Renderer)) return typeof(MeshRenderer);
            return null;
        }

        /// <summary>
        /// Types from these namespace prefixes are added as components but their fields are never
        /// filled.
        /// </summary>
        static bool IsEngine(Type t)
        {
            string ns = t.Namespace ?? "";
            return ns.StartsWith("UnityEngine") || ns.StartsWith("Photon") || ns.StartsWith("DG.");
        }
    }
}
