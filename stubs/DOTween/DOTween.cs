// Stand-in for DOTween's static entry point DG.Tweening.DOTween: the generic To tween over a getter and a setter.
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
    /// <summary>Reads the current value of whatever a generic tween animates.</summary>
    public delegate T DOGetter<out T>();
    /// <summary>Writes the new value of whatever a generic tween animates.</summary>
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public static class DOTween
    {
        /// <summary>Tweens a float from the getter's value (read when the tween starts) to endValue over duration seconds.</summary>
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return new ValueTweener<float>(() => getter(), v => setter(v), start => endValue, Mathf.LerpUnclamped, duration, null);
        }
    }
}
