// Stand-in for UnityEngine.MonoBehaviour, coroutines and yield instructions, written for this project.
// The frame loop in Host calls the lifecycle methods by name, as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Hands coroutine and Invoke requests to Host, which owns the running Coroutine records. Each
    /// Coroutine keeps a stack of nested enumerators and what it last yielded, and Host checks
    /// these every frame.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool _awoken, _onEnabled, _started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            object result = Host.Call(this, methodName, value);
            IEnumerator routine = result as IEnumerator;
            if (routine == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return Host.StartCoroutine(this, routine, methodName);
        }
        public void StopCoroutine(IEnumerator routine) { Host.StopCoroutines(this, c => c.Root == routine); }
        public void StopCoroutine(Coroutine routine) { Host.StopCoroutines(this, c => c == routine); }
        public void StopCoroutine(string methodName) { Host.StopCoroutines(this, c => c.MethodName == methodName); }
        public void StopAllCoroutines() { Host.StopCoroutines(this, c => true); }

        public void Invoke(string methodName, float time) { Host.AddInvoke(this, methodName, time, -1f); }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour Owner;
        internal readonly IEnumerator Root;
        internal readonly string MethodName;
        internal readonly Stack<IEnumerator> Stack = new Stack<IEnumerator>();
        internal object Waiting;
        internal int ResumeFrame;
        internal float ResumeTime;
        internal bool Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator root, string methodName)
        {
            Owner = owner; Root = root; MethodName = methodName;
            Stack.Push(root);
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;
        public WaitForSeconds(float seconds) { Seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float _until;
        public WaitForSecondsRealtime(float time) { _until = Time.realtimeSinceStartup + time; }
        public override bool keepWaiting { get { return Time.realtimeSinceStartup < _until; } }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> _predicate;
        public WaitUntil(Func<bool> predicate) { _predicate = predicate; }
        public override bool keepWaiting { get { return !_predicate(); } }
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> _predicate;
        public WaitWhile(Func<bool> predicate) { _predicate = predicate; }
        public override bool keepWaiting { get { return _predicate(); } }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        /// <summary>
        /// Handlers added after Complete are never called here, while Unity calls a handler added
        /// after completion right away.
        /// </summary>
        public event Action<AsyncOperation> completed;
        internal void Complete() { isDone = true; if (completed != null) completed(this); }
    }
}
