// Stand-in for DOTween's easing maths: Robert Penner's easing equations over a normalised time 0..1.
using System;

namespace DG.Tweening
{
    internal static class EaseCurves
    {
        /// <summary>Overshoot of the Back eases (about 10% past the end).</summary>
        const float BackOvershoot = 1.70158f;
        /// <summary>Period of the InOut Elastic ease for a duration of 1 (Penner: 0.3 * 1.5).</summary>
        const float InOutElasticPeriod = 0.3f * 1.5f;
        const float TwoPi = (float)(Math.PI * 2.0);

        /// <summary>Eased progress for t in 0..1: 0 at t = 0 and exactly 1 at t = 1 (it may leave 0..1 between).</summary>
        public static float Evaluate(Ease ease, float t)
        {
            if (t <= 0f) return 0f;
            if (t >= 1f) return 1f;
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.OutQuad:
                    return -t * (t - 2f);
                case Ease.OutQuart:
                {
                    float u = t - 1f;
                    return -(u * u * u * u - 1f);
                }
                case Ease.OutExpo:
                    return 1f - (float)Math.Pow(2.0, -10.0 * t);
                case Ease.InOutCirc:
                {
                    float u = t * 2f;
                    if (u < 1f) return -0.5f * ((float)Math.Sqrt(1f - u * u) - 1f);
                    u -= 2f;
                    return 0.5f * ((float)Math.Sqrt(1f - u * u) + 1f);
                }
                case Ease.OutBack:
                {
                    float u = t - 1f;
                    return u * u * ((BackOvershoot + 1f) * u + BackOvershoot) + 1f;
                }
                case Ease.InOutElastic:
                {
                    // Amplitude 1 (the full change), so the phase shift is a quarter period.
                    float p = InOutElasticPeriod;
                    float s = p / 4f;
                    float u = t * 2f - 1f;
                    if (u < 0f)
                        return -0.5f * (float)(Math.Pow(2.0, 10.0 * u) * Math.Sin((u - s) * TwoPi / p));
                    return (float)(Math.Pow(2.0, -10.0 * u) * Math.Sin((u - s) * TwoPi / p)) * 0.5f + 1f;
                }
                default:
                    throw new ArgumentOutOfRangeException("ease", ease, "Unknown ease");
            }
        }
    }
}
