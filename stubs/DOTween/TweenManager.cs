// Stand-in for DOTween's tween manager and its hidden updater: keeps the live tweens and advances them from a MonoBehaviour on a DontDestroyOnLoad GameObject made on first use.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    internal static class TweenManager
    {
        static readonly List<Tween> _tweens = new List<Tween>();
        static DOTweenUpdater _updater;

        internal static void Add(Tween tween)
        {
            EnsureUpdater();
            _tweens.Add(tween);
        }

        internal static void Remove(Tween tween) { _tweens.Remove(tween); }

        /// <summary>Kills every live tween (used when the updater object goes away).</summary>
        internal static void KillAll()
        {
            foreach (Tween t in _tweens.ToArray()) t.KillNow();
            _tweens.Clear();
        }

        /// <summary>Advances the tweens of one update kind; a tween made during this frame waits for the next one.</summary>
        internal static void Update(UpdateType kind)
        {
            if (_tweens.Count == 0) return;
            int frame = Time.frameCount;
            foreach (Tween t in _tweens.ToArray())
            {
                if (!t.Active || t.UpdateKind != kind || t.CreatedFrame == frame) continue;
                t.Advance(t.IndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
            }
        }

        /// <summary>An error in a tween's getter, setter or callback is logged as the engine logs script errors.</summary>
        internal static void Report(Exception ex)
        {
            Host.Exceptions.Add(ex);
            Debug.LogException(ex);
        }

        static void EnsureUpdater()
        {
            if (_updater != null) return;
            GameObject go = new GameObject("[DOTween]");
            go.hideFlags = HideFlags.HideAndDontSave;
            UnityEngine.Object.DontDestroyOnLoad(go);
            _updater = go.AddComponent<DOTweenUpdater>();
        }

        internal static void UpdaterDestroyed(DOTweenUpdater updater)
        {
            if (!ReferenceEquals(updater, _updater)) return;
            _updater = null;
            KillAll();
        }
    }

    /// <summary>The hidden component whose engine callbacks drive the tweens.</summary>
    internal sealed class DOTweenUpdater : MonoBehaviour
    {
        void Update() { TweenManager.Update(UpdateType.Normal); }
        void FixedUpdate() { TweenManager.Update(UpdateType.Fixed); }
        void OnDestroy() { TweenManager.UpdaterDestroyed(this); }
    }
}
