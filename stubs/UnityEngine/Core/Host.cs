// The engine host of this stand-in (no Unity type): the object registry, the frame loop that calls
// Awake/OnEnable/Start/FixedUpdate/Update/LateUpdate/OnDisable/OnDestroy by name with a fixed frame time,
// coroutines, Invoke, destruction at frame end, scene builders and prefabs registered by the host program.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Holds static lists of scene objects, roots, awoken behaviours, coroutines, pending destroys
    /// and timed calls; GameObject and MonoBehaviour report to it, and Frame drives them in a fixed
    /// order. A suspension counter lets BuildScene and BuildAsset create whole trees with no
    /// lifecycle calls. BuildScene then activates the new roots, while assets stay out of the
    /// registry. Lifecycle and message methods are found by reflection and cached per type, name
    /// and argument count. Reset clears every list.
    /// </summary>
    public static class Host
    {
        static readonly List<GameObject> _objects = new List<GameObject>();
        static readonly List<GameObject> _roots = new List<GameObject>();
        static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        static readonly List<Object> _destroyQueue = new List<Object>();
        static readonly List<Scheduled> _scheduled = new List<Scheduled>();
        static readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();
        static int _suspend;

        /// <summary>Exceptions thrown by game code inside the loop, logged as the engine does.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        /// <summary>Runs right after each frame's FixedUpdate calls: the physics step of the stand-in hooks here.</summary>
        public static event Action AfterFixedUpdate;

        internal static bool BuildingAsset;

        class Scheduled
        {
            public float Time;
            public Action Action;
            public MonoBehaviour Owner;
            public string Method;
            public float Repeat = -1f;
        }

        // ---------------- registry ----------------
        internal static void Register(GameObject go)
        {
            if (go._asset) return;
            _objects.Add(go);
            _roots.Add(go);
        }
        internal static void RootRemoved(GameObject go) { _roots.Remove(go); }
        internal static void RootAdded(GameObject go) { if (!go._asset && !go._destroyed) _roots.Add(go); }
        internal static IEnumerable<GameObject> SceneRoots() { return _roots.ToArray(); }
        public static IList<GameObject> Roots { get { return _roots.AsReadOnly(); } }

        internal static IEnumerable<Object> LiveObjects(Type type, bool includeInactive)
        {
            foreach (GameObject go in _objects.ToArray())
            {
                if (go._destroyed || (!includeInactive && !go.activeInHierarchy)) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (Component c in go._components.ToArray())
                    if (!c._destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }
        /// <summary>Every live component of type T on an active object, in creation order.</summary>
        public static List<T> All<T>()
        {
            List<T> list = new List<T>();
            foreach (Object o in LiveObjects(typeof(T), false)) list.Add((T)(object)o);
            return list;
        }

        internal static bool IsEngineType(Type t)
        {
            string ns = t.Namespace ?? "";
            return ns == "UnityEngine" || ns.StartsWith("UnityEngine.");
        }

        // ---------------- assets ----------------
        internal sealed class Suspension : IDisposable
        {
            public void Dispose() { _suspend--; }
        }
        internal static IDisposable SuspendLifecycle() { _suspend++; return new Suspension(); }

        /// <summary>Builds an object tree as an asset (a prefab): no lifecycle calls, not part of any scene.</summary>
        public static GameObject BuildAsset(Func<GameObject> build)
        {
            bool was = BuildingAsset;
            BuildingAsset = true;
            try { using (SuspendLifecycle()) return build(); }
            finally { BuildingAsset = was; }
        }

        /// <summary>Builds scene objects the way a scene file loads them: every field is set before the first Awake.</summary>
        public static void BuildScene(Action build)
        {
            List<GameObject> before = new List<GameObject>(_roots);
            using (SuspendLifecycle()) build();
            foreach (GameObject root in _roots.ToArray())
                if (!before.Contains(root)) Activate(root);
        }

        // ---------------- lifecycle ----------------
        internal static void ComponentAdded(Component c)
        {
            if (_suspend > 0 || c._gameObject._asset) return;
            if (c is MonoBehaviour mb && c._gameObject.activeInHierarchy) AwakeAndEnable(mb);
        }

        internal static void Activate(GameObject go)
        {
            if (_suspend > 0 || go._asset || !go.activeInHierarchy) return;
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            CollectActive(go, list);
            foreach (MonoBehaviour mb in list)
                if (!mb._destroyed && mb._gameObject.activeInHierarchy) AwakeAndEnable(mb);
        }
        static void CollectActive(GameObject go, List<MonoBehaviour> list)
        {
            if (!go._activeSelf) return;
            foreach (Component c in go._components) if (c is MonoBehaviour mb) list.Add(mb);
            foreach (Transform t in go.transform._children.ToArray()) CollectActive(t.gameObject, list);
        }

        static void AwakeAndEnable(MonoBehaviour mb)
        {
            if (!mb._awoken)
            {
                mb._awoken = true;
                _behaviours.Add(mb);
                Call(mb, "Awake", null);
            }
            if (mb.enabled && !mb._onEnabled && !mb._destroyed && mb._gameObject.activeInHierarchy)
            {
                mb._onEnabled = true;
                Call(mb, "OnEnable", null);
            }
        }

        internal static void Deactivate(GameObject go)
        {
            if (go._asset) return;
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            CollectAll(go, list);
            foreach (MonoBehaviour mb in list)
            {
                StopCoroutines(mb, c => true);
                if (mb._onEnabled) { mb._onEnabled = false; Call(mb, "OnDisable", null); }
            }
        }
        static void CollectAll(GameObject go, List<MonoBehaviour> list)
        {
            foreach (Component c in go._components) if (c is MonoBehaviour mb) list.Add(mb);
            foreach (Transform t in go.transform._children.ToArray()) CollectAll(t.gameObject, list);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || _suspend > 0 || mb._gameObject == null || !mb._gameObject.activeInHierarchy) return;
            if (b.enabled) AwakeAndEnable(mb);
            else if (mb._onEnabled) { mb._onEnabled = false; Call(mb, "OnDisable", null); }
        }

        // ---------------- destroy ----------------
        internal static void QueueDestroy(Object obj) { if (!_destroyQueue.Contains(obj)) _destroyQueue.Add(obj); }

        internal static void DestroyNow(Object obj)
        {
            if (obj._destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                List<MonoBehaviour> list = new List<MonoBehaviour>();
                CollectAll(go, list);
                foreach (MonoBehaviour mb in list)
                    if (mb._onEnabled) { mb._onEnabled = false; Call(mb, "OnDisable", null); }
                foreach (MonoBehaviour mb in list)
                    if (mb._awoken) Call(mb, "OnDestroy", null);
                MarkDestroyed(go);
                go.transform.Detach();
                _roots.Remove(go);
                return;
            }
            Component c = obj as Component;
            if (c != null)
            {
                if (c is Transform) { DestroyNow(c._gameObject); return; }
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                {
                    StopCoroutines(mb, x => true);
                    CancelInvoke(mb, null);
                    if (mb._onEnabled) { mb._onEnabled = false; Call(mb, "OnDisable", null); }
                    if (mb._awoken) Call(mb, "OnDestroy", null);
                    _behaviours.Remove(mb);
                }
                c._destroyed = true;
                c._gameObject._components.Remove(c);
                return;
            }
            obj._destroyed = true;
        }
        static void MarkDestroyed(GameObject go)
        {
            go._destroyed = true;
            _objects.Remove(go);
            foreach (Component c in go._components)
            {
                c._destroyed = true;
                if (c is MonoBehaviour mb) { StopCoroutines(mb, x => true); CancelInvoke(mb, null); _behaviours.Remove(mb); }
            }
            foreach (Transform t in go.transform._children) MarkDestroyed(t.gameObject);
        }

        // ---------------- calling by name ----------------
        static MethodInfo Find(Type type, string name, int args)
        {
            string key = type.FullName + ":" + name + ":" + args;
            MethodInfo m;
            if (_methods.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length == args && !mi.IsGenericMethodDefinition) { m = mi; break; }
            if (m == null && args == 1) m = Find(type, name, 0);
            _methods[key] = m;
            return m;
        }

        internal static object Call(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = Find(mb.GetType(), name, arg == null ? 0 : 1);
            if (m == null) return null;
            try
            {
                ParameterInfo[] ps = m.GetParameters();
                object result = m.Invoke(mb, ps.Length == 0 ? null : new object[] { arg });
                if (name == "Start" && result is IEnumerator e) StartCoroutine(mb, e, null);
                return result;
            }
            catch (TargetInvocationException ex) { LogException(ex.InnerException); return null; }
        }

        internal static bool HasMethod(MonoBehaviour mb, string name) { return Find(mb.GetType(), name, 0) != null || Find(mb.GetType(), name, 1) != null; }

        /// <summary>Calls a message on every MonoBehaviour of the object (disabled ones included when asked).</summary>
        internal static bool Send(GameObject go, string method, object arg, bool includeDisabled)
        {
            bool any = false;
            foreach (Component c in go._components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb._destroyed || (!includeDisabled && !mb.enabled)) continue;
                if (!HasMethod(mb, method)) continue;
                any = true;
                Call(mb, method, arg);
            }
            return any;
        }
        /// <summary>Delivers a physics message (trigger, collision) as the engine does: to disabled behaviours too.</summary>
        public static void SendPhysicsMessage(GameObject go, string method, object arg) { if (!go._destroyed) Send(go, method, arg, true); }

        internal static void LogException(Exception ex)
        {
            Exceptions.Add(ex);
            Debug.LogException(ex);
        }

        // ---------------- coroutines ----------------
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(owner, routine, methodName);
            _coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (Coroutine c in _coroutines.ToArray())
                if (c.Owner == owner && which(c)) { c.Done = true; _coroutines.Remove(c); }
        }

        static void Step(Coroutine c)
        {
            while (!c.Done)
            {
                IEnumerator top = c.Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { LogException(ex); Finish(c); return; }
                if (c.Done) return;
                if (!more)
                {
                    c.Stack.Pop();
                    if (c.Stack.Count == 0) { Finish(c); return; }
                    continue;
                }
                object y = top.Current;
                c.Waiting = y;
                c.ResumeFrame = Time.frameCount + 1;
                if (y is WaitForSeconds w) c.ResumeTime = Time.time + w.Seconds;
                else if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { c.Stack.Push(nested); continue; }
                return;
            }
        }
        static void Finish(Coroutine c) { c.Done = true; _coroutines.Remove(c); }

        static bool Ready(Coroutine c, bool endOfFrame, bool fixedStep)
        {
            object y = c.Waiting;
            if (y is WaitForEndOfFrame) return endOfFrame;
            if (y is WaitForFixedUpdate) return fixedStep;
            if (endOfFrame || fixedStep) return false;
            if (Time.frameCount < c.ResumeFrame) return false;
            if (y is WaitForSeconds) return Time.time >= c.ResumeTime - 0.0001f;
            if (y is Coroutine other) return other.Done;
            if (y is CustomYieldInstruction cy) return !cy.keepWaiting;
            if (y is AsyncOperation op) return op.isDone;
            return true;
        }

        static void RunCoroutines(bool endOfFrame, bool fixedStep)
        {
            foreach (Coroutine c in _coroutines.ToArray())
            {
                if (c.Done || !_coroutines.Contains(c)) continue;
                if (c.Owner._destroyed || !c.Owner.gameObject.activeInHierarchy) continue;
                if (Ready(c, endOfFrame, fixedStep)) Step(c);
            }
        }

        // ---------------- invoke and schedule ----------------
        internal static void Schedule(float time, Action action) { _scheduled.Add(new Scheduled { Time = time, Action = action }); }
        internal static void AddInvoke(MonoBehaviour mb, string method, float delay, float repeat)
        {
            _scheduled.Add(new Scheduled { Time = Time.time + delay, Owner = mb, Method = method, Repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour mb, string method)
        {
            _scheduled.RemoveAll(s => s.Owner == mb && (method == null || s.Method == method));
        }
        static void RunScheduled()
        {
            foreach (Scheduled s in _scheduled.ToArray())
            {
                if (!_scheduled.Contains(s) || Time.time < s.Time - 0.0001f) continue;
                if (s.Owner != null)
                {
                    if (s.Owner._destroyed) { _scheduled.Remove(s); continue; }
                    if (!s.Owner.gameObject.activeInHierarchy) continue;
                    if (s.Repeat > 0f) s.Time += s.Repeat; else _scheduled.Remove(s);
                    // A method name with no match is skipped silently here, while Unity logs an
                    // error that the method couldn't be called.
                    Call(s.Owner, s.Method, null);
                }
                else
                {
                    _scheduled.Remove(s);
                    s.Action();
                }
            }
        }

        // ---------------- frames ----------------
        static void ForEachActive(string method)
        {
            foreach (MonoBehaviour mb in _behaviours.ToArray())
            {
                if (mb._destroyed || !mb.enabled || !mb._onEnabled || !mb._gameObject.activeInHierarchy) continue;
                if (method == "Start")
                {
                    if (mb._started) continue;
                    mb._started = true;
                }
                else if (!mb._started) continue;
                Call(mb, method, null);
            }
        }

        /// <summary>Runs one frame of the loop.</summary>
        public static void Frame()
        {
            // what was destroyed between frames (by input or commands) went at the end of the frame the input came in
            foreach (Object o in _destroyQueue.ToArray()) DestroyNow(o);
            _destroyQueue.Clear();
            Time.Advance();
            ForEachActive("Start");
            // FixedUpdate runs exactly once per Frame, while Unity runs it zero or more times per
            // frame, as its fixed timestep requires.
            ForEachActive("FixedUpdate");
            if (AfterFixedUpdate != null) AfterFixedUpdate();
            RunCoroutines(false, true);
            ForEachActive("Update");
            RunScheduled();
            RunCoroutines(false, false);
            ForEachActive("LateUpdate");
            SceneManagement.SceneManager.RunPendingLoad();
            RunCoroutines(true, false);
            foreach (Object o in _destroyQueue.ToArray()) DestroyNow(o);
            _destroyQueue.Clear();
        }

        /// <summary>Runs n frames.</summary>
        public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }
        /// <summary>Runs frames until the given game time has passed.</summary>
        public static void RunFor(float seconds)
        {
            float end = Time.time + seconds;
            while (Time.time < end - 0.0001f) Frame();
        }

        // ---------------- scenes ----------------
        internal static void UnloadScene()
        {
            foreach (GameObject root in _roots.ToArray())
                if (!root._dontDestroy) DestroyNow(root);
        }

        /// <summary>Destroys everything and starts from a clean state (for tests).</summary>
        public static void Reset()
        {
            foreach (GameObject root in _roots.ToArray()) DestroyNow(root);
            _objects.Clear(); _roots.Clear(); _behaviours.Clear(); _coroutines.Clear();
            _destroyQueue.Clear(); _scheduled.Clear(); Exceptions.Clear();
            Time.ResetClock();
            Resources.ClearCache();
            SceneManagement.SceneManager.ResetScenes();
        }
    }
}
