// Stand-in for UnityEngine.Events (UnityAction, UnityEvent), written for this project: runtime listeners
// called in order; they are not serialized, so Instantiate does not copy them.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public abstract class UnityEventBase
    {
        /// <summary>
        /// Unity's UnityEventBase also holds persistent calls set up in the Inspector, which Invoke
        /// runs along with these; this stub has only runtime listeners.
        /// </summary>
        [NonSerialized] internal List<Delegate> _listeners = new List<Delegate>();
        internal List<Delegate> Listeners { get { return _listeners ?? (_listeners = new List<Delegate>()); } }
        public void RemoveAllListeners() { Listeners.Clear(); }
        public int GetListenerCount() { return Listeners.Count; }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Listeners.Add(call); }
        public void RemoveListener(UnityAction call) { Listeners.Remove(call); }
        public void Invoke() { foreach (Delegate d in Listeners.ToArray()) ((UnityAction)d)(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Listeners.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { Listeners.Remove(call); }
        public void Invoke(T0 arg0) { foreach (Delegate d in Listeners.ToArray()) ((UnityAction<T0>)d)(arg0); }
    }
}
