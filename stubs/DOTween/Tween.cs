// Stand-in for DOTween's Tween and Tweener: one animated value with its timing, ease, loops, callbacks and kill.
using System;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>Called by a tween at its start, each update or its completion.</summary>
    public delegate void TweenCallback();

    /// <summary>
    /// A running animation. It is created playing, starts on the next update of the tween loop (after its
    /// delay), captures its start value then, advances by the frame time and, once its loops are done,
    /// lands exactly on its end value, calls OnComplete and is killed.
    /// </summary>
    public abstract class Tween
    {
        /// <summary>Time within which a tween counts as finished (absorbs float drift of the frame times).</summary>
        const double FinishTolerance = 1e-5;

        readonly float _duration;
        readonly UnityEngine.Object _target;
        readonly bool _hasTarget;
        readonly int _createdFrame;
        float _delay;
        Ease _ease = Ease.OutQuad;
        int _loops = 1;
        LoopType _loopType = LoopType.Restart;
        UpdateType _updateType = UpdateType.Normal;
        bool _isIndependentUpdate;
        TweenCallback _onUpdate;
        TweenCallback _onComplete;
        bool _active = true;
        bool _playing = true;
        bool _started;
        double _delayElapsed;
        double _elapsed;

        internal Tween(float duration, UnityEngine.Object target)
        {
            _duration = duration < 0f ? 0f : duration;
            _target = target;
            _hasTarget = !ReferenceEquals(target, null);
            _createdFrame = Time.frameCount;
            TweenManager.Add(this);
        }

        internal bool Active { get { return _active; } }
        internal bool Playing { get { return _active && _playing; } }
        internal UpdateType UpdateKind { get { return _updateType; } }
        internal bool IndependentUpdate { get { return _isIndependentUpdate; } }
        internal int CreatedFrame { get { return _createdFrame; } }

        internal void SetEaseValue(Ease ease) { _ease = ease; }
        internal void SetLoopsValue(int loops, LoopType loopType)
        {
            // -1 (or any negative count) loops for ever; 0 plays once, as 1 does.
            _loops = loops < 0 ? -1 : (loops == 0 ? 1 : loops);
            _loopType = loopType;
        }
        internal void SetDelayValue(float delay) { _delay = delay < 0f ? 0f : delay; }
        internal void SetUpdateValue(UpdateType updateType, bool isIndependentUpdate)
        {
            _updateType = updateType;
            _isIndependentUpdate = isIndependentUpdate;
        }
        internal void SetOnUpdate(TweenCallback action) { _onUpdate = action; }
        internal void SetOnComplete(TweenCallback action) { _onComplete = action; }

        /// <summary>Reads the start value from the target.</summary>
        protected abstract void Startup();
        /// <summary>Writes the value at the eased progress (0 = start value, exactly 1 = end value).</summary>
        protected abstract void Apply(float easedProgress);

        /// <summary>True when the tween has a target object that has since been destroyed.</summary>
        bool TargetDestroyed { get { return _hasTarget && _target == null; } }

        /// <summary>Advances the tween by one update of its loop.</summary>
        internal void Advance(float deltaTime)
        {
            if (!_active || !_playing) return;
            if (TargetDestroyed) { KillNow(); return; }

            double dt = deltaTime;
            if (!_started)
            {
                _delayElapsed += dt;
                if (_delayElapsed < _delay - FinishTolerance) return;
                dt = Math.Max(0.0, _delayElapsed - _delay);
                if (!Begin()) return;
            }

            _elapsed += dt;
            if (_loops > 0 && _elapsed >= (double)_duration * _loops - FinishTolerance)
            {
                Finish();
                return;
            }

            float progress;
            if (_duration <= 0f)
                progress = 1f;
            else
            {
                double loop = Math.Floor(_elapsed / _duration);
                progress = (float)((_elapsed - loop * _duration) / _duration);
                if (_loopType == LoopType.Yoyo && ((long)loop & 1L) == 1L) progress = 1f - progress;
            }
            if (!Write(EaseCurves.Evaluate(_ease, progress))) return;
            Invoke(_onUpdate);
        }

        /// <summary>Jumps to the end of the last loop, calls OnUpdate and OnComplete, then kills the tween.</summary>
        internal void Finish()
        {
            if (!_active) return;
            if (!_started && !Begin()) return;
            // A yoyo that ran an even number of cycles ends where it started.
            float final = _loopType == LoopType.Yoyo && _loops > 0 && _loops % 2 == 0 ? 0f : 1f;
            if (!Write(final)) return;
            Invoke(_onUpdate);
            if (!_active) return;  // killed by its own OnUpdate
            _active = false;
            _playing = false;
            TweenManager.Remove(this);
            Invoke(_onComplete);
        }

        internal void KillNow()
        {
            if (!_active) return;
            _active = false;
            _playing = false;
            TweenManager.Remove(this);
        }

        bool Begin()
        {
            if (TargetDestroyed) { KillNow(); return false; }
            try { Startup(); }
            catch (Exception ex) { Fail(ex); return false; }
            _started = true;
            return true;
        }

        bool Write(float easedProgress)
        {
            if (TargetDestroyed) { KillNow(); return false; }
            try { Apply(easedProgress); }
            catch (Exception ex) { Fail(ex); return false; }
            return true;
        }

        /// <summary>Safe mode: a tween whose value can no longer be read or written is killed, and the error logged.</summary>
        void Fail(Exception ex)
        {
            KillNow();
            TweenManager.Report(ex);
        }

        static void Invoke(TweenCallback callback)
        {
            if (callback == null) return;
            try { callback(); }
            catch (Exception ex) { TweenManager.Report(ex); }
        }
    }

    /// <summary>A tween that animates one value from its start to an end value.</summary>
    public abstract class Tweener : Tween
    {
        internal Tweener(float duration, UnityEngine.Object target) : base(duration, target) { }
    }

    /// <summary>A Tweener over a value of type T read by a getter and written by a setter.</summary>
    internal sealed class ValueTweener<T> : Tweener
    {
        readonly Func<T> _getter;
        readonly Action<T> _setter;
        readonly Func<T, T> _endFromStart;
        readonly Func<T, T, float, T> _lerp;
        T _startValue;
        T _endValue;

        /// <param name="endFromStart">The end value, worked out from the start value when the tween starts.</param>
        /// <param name="lerp">The value between start and end at a progress (not clamped: eases may overshoot).</param>
        internal ValueTweener(Func<T> getter, Action<T> setter, Func<T, T> endFromStart, Func<T, T, float, T> lerp,
            float duration, UnityEngine.Object target)
            : base(duration, target)
        {
            _getter = getter;
            _setter = setter;
            _endFromStart = endFromStart;
            _lerp = lerp;
        }

        protected override void Startup()
        {
            _startValue = _getter();
            _endValue = _endFromStart(_startValue);
        }

        protected override void Apply(float easedProgress)
        {
            if (easedProgress == 1f) _setter(_endValue);
            else if (easedProgress == 0f) _setter(_startValue);
            else _setter(_lerp(_startValue, _endValue, easedProgress));
        }
    }
}
