using DG.Tweening;
using UnityEngine;

/// <summary>
/// Pulse of the selected delete bin while a pet is dragged over it.
/// </summary>
public class BtnScaleMono : MonoBehaviour
{
    private Tweener _scaleTweener;

    /// <summary>
    /// Grows to 1.2 and back, over and over, until PlayerDeleteScaleAnimEnd.
    /// </summary>
    public void PlayerDeleteScaleAnimStart()
    {
        _scaleTweener.Kill();
        transform.localScale = Vector3.one;
        _scaleTweener = transform.DOScale(Vector3.one * 1.2f, 0.3f).SetEase(Ease.OutQuad).SetLoops(-1, LoopType.Yoyo);
    }

    public void PlayerDeleteScaleAnimEnd()
    {
        _scaleTweener.Kill();
        _scaleTweener = transform.DOScale(Vector3.one, 0.1f).SetEase(Ease.Linear);
    }
}
