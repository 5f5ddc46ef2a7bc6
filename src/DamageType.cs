/// <summary>
/// The element of a skill's damage (HitTarget's first argument, a buff's damage type).
/// </summary>
public enum DamageType
{
    Normal,
    Fire,
    Ice,
    Lightning,
    Light,
    Water,
}
