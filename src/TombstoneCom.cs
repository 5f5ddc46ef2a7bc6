using DG.Tweening;
using UnityEngine;

/// <summary>
/// The tombstone placed where a player died (pooled "TombstoneCom"): it pops up and goes back to the pool
/// after lifeTime seconds.
/// </summary>
public class TombstoneCom : MonoBehaviour
{
    public float lifeTime = 3f;

    private float _endTime = float.MaxValue;

    public void Begin()
    {
        transform.localScale = Vector3.zero;
        transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
        _endTime = Time.time + lifeTime;
    }

    private void Update()
    {
        if (Time.time >= _endTime)
        {
            _endTime = float.MaxValue;
            GamePool.instance.RecycleGO(gameObject.name, transform);
        }
    }
}
