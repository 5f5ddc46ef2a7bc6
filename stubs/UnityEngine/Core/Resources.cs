// Stand-in for UnityEngine.Resources and TextAsset, written for this project: text files from the
// Resources folder beside the program, prefabs the host registered, a blank placeholder for missing art.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] _bytes;
        public TextAsset() : this("") { }
        public TextAsset(string text) { _bytes = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { _bytes = bytes; }
        public string text
        {
            get
            {
                int skip = _bytes.Length >= 3 && _bytes[0] == 0xEF && _bytes[1] == 0xBB && _bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(_bytes, skip, _bytes.Length - skip);
            }
        }
        public override string ToString() { return text; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Func<GameObject>> _prefabBuilders = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, Object> _cache = new Dictionary<string, Object>();
        static string _root;

        /// <summary>The folder Resources.Load reads text assets from (host setting).</summary>
        public static string RootPath
        {
            get { return _root ?? Path.Combine(AppContext.BaseDirectory, "Resources"); }
            set { _root = value; _cache.Clear(); }
        }

        /// <summary>Registers a prefab by its Resources path; it is built once, as an asset, when first loaded.</summary>
        public static void RegisterPrefab(string path, Func<GameObject> build)
        {
            _prefabBuilders[path] = build;
            _cache.Remove(path + "|" + typeof(GameObject).FullName);
        }

        internal static void ClearCache() { _cache.Clear(); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type type)
        {
            string key = path + "|" + type.FullName;
            Object cached;
            if (_cache.TryGetValue(key, out cached) && cached) return cached;
            Object result = LoadUncached(path, type);
            if (result != null) _cache[key] = result;
            return result;
        }

        static Object LoadUncached(string path, Type type)
        {
            Func<GameObject> build;
            if (type.IsAssignableFrom(typeof(GameObject)) && _prefabBuilders.TryGetValue(path, out build))
            {
                GameObject prefab = Host.BuildAsset(build);
                prefab.name = Path.GetFileName(path);
                return prefab;
            }
            if (typeof(Component).IsAssignableFrom(type) && _prefabBuilders.TryGetValue(path, out build))
                return ((GameObject)Load(path, typeof(GameObject))).GetComponent(type);
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                string file = FindFile(path);
                if (file != null) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
                if (type == typeof(TextAsset)) return null;
            }
            // A path with no prefab or file still yields a blank GameObject asset for Object and
            // GameObject requests, and the branch below gives a named empty instance of other
            // non-component types; Unity's Resources.Load returns null for any missing path, so
            // such null checks do not fire here.
            if (type == typeof(Object) || type == typeof(GameObject))
            {
                GameObject blank = Host.BuildAsset(() => new GameObject(Path.GetFileName(path)));
                return blank;
            }
            if (typeof(Component).IsAssignableFrom(type)) return null;
            if (!type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
            {
                Object placeholder = (Object)Activator.CreateInstance(type);
                placeholder.name = Path.GetFileName(path);
                return placeholder;
            }
            return null;
        }

        static string FindFile(string path)
        {
            string full = Path.Combine(RootPath, path.Replace('/', Path.DirectorySeparatorChar));
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            string stem = Path.GetFileName(full);
            foreach (string f in Directory.GetFiles(dir))
                if (Path.GetFileNameWithoutExtension(f) == stem) return f;
            return null;
        }

        /// <summary>
        /// Completes at once and frees nothing, not even the load cache; Unity unloads the assets
        /// no longer referenced before its operation completes.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            op.Complete();
            return op;
        }
    }
}
