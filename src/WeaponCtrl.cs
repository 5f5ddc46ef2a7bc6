using UnityEngine;

/// <summary>
/// Fire rate of a hero's weapon as the game mode sets it: seconds between shots (FireInterval), a
/// cooldown multiplier (CoolTimeDown) and the time of the last shot, which ResetTime restarts.
/// </summary>
public class WeaponCtrl
{
    public float FireInterval = 1f;
    public float CoolTimeDown = 1f;
    private float _lastFireTime;

    public void ResetTime()
    {
        _lastFireTime = Time.time;
    }
}
