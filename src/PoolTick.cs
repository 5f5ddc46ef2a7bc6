using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lifetime of a pooled object: DestorySelf schedules its end, and at the end the object runs its end
/// callback and goes back to the pool that made it (WeaponPool, BuildingPool), or is destroyed when it came
/// from no pool or that pool is gone. The earliest scheduled end wins, as an object is ended only once per use.
/// </summary>
public class PoolTick : MonoBehaviour
{
    /// <summary>
    /// Seconds a skill object lingers, stopped, between its end and its return (so its trail can fade).
    /// </summary>
    public float delayDestroyTime;

    protected float _endTime = float.MaxValue;
    private bool _lingering;
    private SkillSystem _selfBS;
    private Action _onDestroy;
    private Stack<GameObject> _home;
    private Transform _homeRoot;

    /// <summary>
    /// Called by the pool that made the object: where it goes back to.
    /// </summary>
    public void SetHome(Stack<GameObject> home, Transform homeRoot)
    {
        _home = home;
        _homeRoot = homeRoot;
    }

    public void SetSelfBS(SkillSystem bs)
    {
        _selfBS = bs;
    }

    /// <summary>
    /// Runs once when this use of the object ends (replaces any earlier one).
    /// </summary>
    public void SetDelegate(Action onDestroy)
    {
        _onDestroy = onDestroy;
    }

    /// <summary>
    /// Ends this use after the given seconds (0: on the next update), unless an earlier end is already set.
    /// </summary>
    public void DestorySelf(float delay)
    {
        _endTime = Mathf.Min(_endTime, Time.time + delay);
    }

    protected virtual void Update()
    {
        if (Time.time >= _endTime)
        {
            End();
        }
    }

    private void End()
    {
        _endTime = float.MaxValue;
        if (_onDestroy != null)
        {
            Action onDestroy = _onDestroy;
            _onDestroy = null;
            onDestroy();
        }
        if (!_lingering && _selfBS != null && delayDestroyTime > 0)
        {
            _lingering = true;
            _selfBS.SetEnable(false);
            _endTime = Time.time + delayDestroyTime;
            return;
        }
        _lingering = false;
        if (_homeRoot == null)
        {
            Destroy(gameObject);
            return;
        }
        gameObject.SetActive(false);
        transform.SetParent(_homeRoot, false);
        _home.Push(gameObject);
    }
}
