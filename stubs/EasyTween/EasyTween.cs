// Stand-in for the EasyTween UI animation component: OpenObjectAnimation shows its object with a short scale-up and fade-in, played by the engine stand-in's frame loop.
using System;
using UnityEngine;
using UnityEngine.UI;

public class EasyTween : MonoBehaviour
{
    /// <summary>Overshoot of the scale's ease-out-back curve (the standard 1.70158: about 10% past full size).</summary>
    const float PopOvershoot = 1.70158f;

    [SerializeField] Transform _target;
    [SerializeField] float _duration = 0.5f;
    [SerializeField] bool _animateScale = true;
    [SerializeField] Vector3 _hiddenScale = Vector3.zero;
    [SerializeField] Vector3 _shownScale = Vector3.one;
    [SerializeField] bool _animateAlpha = true;
    [SerializeField] float _hiddenAlpha = 0f;
    [SerializeField] float _shownAlpha = 1f;

    [NonSerialized] float _elapsed;
    [NonSerialized] bool _playing;

    /// <summary>Activates the object and plays the open animation from its hidden state (restarting it if it runs).</summary>
    public void OpenObjectAnimation()
    {
        if (!gameObject.activeSelf) gameObject.SetActive(true);
        _elapsed = 0f;
        _playing = true;
        Write(0f);
        if (_duration <= 0f) Finish();
    }

    void Update()
    {
        if (!_playing) return;
        _elapsed += Time.deltaTime;
        if (_elapsed >= _duration - 1e-5f) { Finish(); return; }
        Write(_elapsed / _duration);
    }

    void Finish()
    {
        _playing = false;
        Write(1f);
    }

    /// <summary>Puts the target at progress t (0 hidden, 1 shown): scale eased out with an overshoot, alpha linear.</summary>
    void Write(float t)
    {
        Transform target = _target != null ? _target : transform;
        if (_animateScale)
        {
            if (t >= 1f) target.localScale = _shownScale;
            else
            {
                float u = t - 1f;
                float eased = u * u * ((PopOvershoot + 1f) * u + PopOvershoot) + 1f;
                target.localScale = Vector3.LerpUnclamped(_hiddenScale, _shownScale, eased);
            }
        }
        if (_animateAlpha)
        {
            float alpha = t >= 1f ? _shownAlpha : Mathf.Lerp(_hiddenAlpha, _shownAlpha, t);
            CanvasGroup group = target.GetComponent<CanvasGroup>();
            if (group != null)
            {
                group.alpha = alpha;
            }
            else
            {
                Graphic graphic = target.GetComponent<Graphic>();
                if (graphic != null)
                {
                    Color c = graphic.color;
                    c.a = alpha;
                    graphic.color = c;
                }
            }
        }
    }
}
