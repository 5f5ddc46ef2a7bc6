// Stand-in for DOTween's shortcut extensions (Transform move/scale/rotate, the UI module's Text.DOColor): tweens that read their start value from the target when they start.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>Moves the world position to endValue.</summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return new ValueTweener<Vector3>(() => target.position, v => target.position = v,
                start => endValue, Vector3.LerpUnclamped, duration, target);
        }

        /// <summary>Moves the world position's y to endValue; x and z stay free for others to change.</summary>
        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return new ValueTweener<float>(() => target.position.y,
                y => { Vector3 p = target.position; p.y = y; target.position = p; },
                start => endValue, Mathf.LerpUnclamped, duration, target);
        }

        /// <summary>Moves the local position's y to endValue.</summary>
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return new ValueTweener<float>(() => target.localPosition.y,
                y => { Vector3 p = target.localPosition; p.y = y; target.localPosition = p; },
                start => endValue, Mathf.LerpUnclamped, duration, target);
        }

        /// <summary>Moves the local position's z to endValue.</summary>
        public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration)
        {
            return new ValueTweener<float>(() => target.localPosition.z,
                z => { Vector3 p = target.localPosition; p.z = z; target.localPosition = p; },
                start => endValue, Mathf.LerpUnclamped, duration, target);
        }

        /// <summary>Scales the local scale to endValue.</summary>
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new ValueTweener<Vector3>(() => target.localScale, v => target.localScale = v,
                start => endValue, Vector3.LerpUnclamped, duration, target);
        }

        /// <summary>Scales the local scale uniformly to endValue on every axis.</summary>
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        /// <summary>
        /// Rotates the world rotation to the Euler angles endValue. Fast takes the shortest way on each axis;
        /// FastBeyond360 goes straight from the current Euler angles to endValue, so every full turn in it is made.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return new ValueTweener<Vector3>(() => target.rotation.eulerAngles, v => target.rotation = Quaternion.Euler(v),
                start => mode == RotateMode.FastBeyond360 ? endValue : ShortestEnd(start, endValue),
                Vector3.LerpUnclamped, duration, target);
        }

        /// <summary>Fades or tints the text's colour to endValue.</summary>
        public static Tweener DOColor(this Text target, Color endValue, float duration)
        {
            return new ValueTweener<Color>(() => target.color, c => target.color = c,
                start => endValue, Color.LerpUnclamped, duration, target);
        }

        static Vector3 ShortestEnd(Vector3 start, Vector3 end)
        {
            return new Vector3(start.x + Mathf.DeltaAngle(start.x, end.x),
                start.y + Mathf.DeltaAngle(start.y, end.y),
                start.z + Mathf.DeltaAngle(start.z, end.z));
        }
    }
}
