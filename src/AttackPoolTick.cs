/// <summary>
/// Lifetime of a pooled cast effect (WeaponPool.GetAttackGO).
/// </summary>
public class AttackPoolTick : PoolTick
{
}
