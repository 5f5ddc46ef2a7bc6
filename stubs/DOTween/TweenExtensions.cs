// Stand-in for DOTween's tween extension methods: settings (SetEase, SetLoops, SetDelay, SetUpdate, OnUpdate, OnComplete) and control (Kill, IsPlaying, IsActive), safe on a null or killed tween.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null && t.Active) t.SetEaseValue(ease);
            return t;
        }

        /// <summary>Plays the tween loops times (-1: for ever), each cycle restarting or going back (Yoyo).</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t != null && t.Active) t.SetLoopsValue(loops, loopType);
            return t;
        }

        /// <summary>Waits delay seconds before the tween starts (and reads its start value).</summary>
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t != null && t.Active) t.SetDelayValue(delay);
            return t;
        }

        /// <summary>Advances the tween in the engine's Update (Normal) or FixedUpdate (Fixed).</summary>
        public static T SetUpdate<T>(this T t, UpdateType updateType) where T : Tween
        {
            if (t != null && t.Active) t.SetUpdateValue(updateType, t.IndependentUpdate);
            return t;
        }

        /// <summary>Called after every update that wrote a new value.</summary>
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null && t.Active) t.SetOnUpdate(action);
            return t;
        }

        /// <summary>Called once, when the tween reaches its end value after all its loops.</summary>
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null && t.Active) t.SetOnComplete(action);
            return t;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>Stops the tween for good; with complete, it first jumps to its end and calls OnComplete.</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.Active) return;
            if (complete) t.Finish();
            t.KillNow();
        }

        /// <summary>True while the tween is alive and not paused (its delay included).</summary>
        public static bool IsPlaying(this Tween t)
        {
            return t != null && t.Playing;
        }

        /// <summary>True until the tween is killed or completes.</summary>
        public static bool IsActive(this Tween t)
        {
            return t != null && t.Active;
        }
    }
}
