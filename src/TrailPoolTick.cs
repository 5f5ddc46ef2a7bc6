using UnityEngine;

/// <summary>
/// Lifetime of a skill's trail (the 3102 hook chain): it lasts until the end time its skill sets.
/// </summary>
public class TrailPoolTick : PoolTick
{
    /// <summary>
    /// The trail ends the given seconds from now, later or sooner than before.
    /// </summary>
    public void SetTrailTimeEnd(float time)
    {
        _endTime = Time.time + time;
    }
}
