/// <summary>
/// Index of a state counter in CharacterBaseCtrl.playerStateNum (a state is on while its counter
/// is above 0). The buffs name the same slots through SkillTrigger.Buff.PlayerState.Type; slots
/// 14, 19, 20, 25, 30, 35 and 36 are used by buffs by number.
/// </summary>
public enum PlayerState
{
    Normal = 0,
    Invincible = 1,
    Invisible = 2,
    ReflectBullet = 3,
    SuperReflectBullet = 4,
    Silent = 5,
    Sprinting = 6,
    SelfIgnition = 7,
    Freeze = 8,
    Unbale = 9,
    Flying = 10,
    /// <summary>
    /// Own walking is locked (set while hauled).
    /// </summary>
    MoveLock = 11,
    /// <summary>
    /// Hidden and waiting (a rejoined player before its reborn).
    /// </summary>
    Idle = 12,
    /// <summary>
    /// Being pulled (Vacuum): the animation stops.
    /// </summary>
    Translucent = 13,
    RecoverHP = 15,
    Slow = 16,
}
