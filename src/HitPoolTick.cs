using UnityEngine;

/// <summary>
/// Lifetime of a pooled hit effect (WeaponPool.GetHitGO).
/// </summary>
public class HitPoolTick : PoolTick
{
    private float _outParentTime = float.MaxValue;
    private Transform _outParentRoot;

    /// <summary>
    /// After the given seconds the effect leaves the object it follows and stays in place under root.
    /// </summary>
    public void OutParentRootDelay(float delay, Transform root)
    {
        _outParentTime = Time.time + delay;
        _outParentRoot = root;
    }

    protected override void Update()
    {
        if (Time.time >= _outParentTime)
        {
            _outParentTime = float.MaxValue;
            transform.SetParent(_outParentRoot, true);
        }
        base.Update();
    }

    private void OnDisable()
    {
        _outParentTime = float.MaxValue;
    }
}
