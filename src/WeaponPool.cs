using UnityEngine;

/// <summary>
/// Pool of the battle's skill objects and effects (prefabs "Pool/Hit/", "Pool/Attack/", "Pool/Weapon/" + the
/// type name). It belongs to the battle scene and is made there on first use.
/// </summary>
public class WeaponPool : BasePool
{
    private static WeaponPool _instance;

    public static WeaponPool instance
    {
        get
        {
            if (_instance == null)
            {
                new GameObject("WeaponPool").AddComponent<WeaponPool>();
            }
            return _instance;
        }
    }

    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// A hit effect, shown at the scene root; its HitPoolTick returns it.
    /// </summary>
    public GameObject GetHitGO(HitPoolType type)
    {
        return GetPoolGO<HitPoolTick>("Pool/Hit/" + type, null);
    }

    /// <summary>
    /// A cast effect, shown at the scene root; its AttackPoolTick returns it.
    /// </summary>
    public GameObject GetAttackGO(AttackPoolType type)
    {
        return GetPoolGO<AttackPoolTick>("Pool/Attack/" + type, null);
    }

    /// <summary>
    /// A skill object, shown under parent (the scene root when null); its PoolTick returns it.
    /// </summary>
    public GameObject GetGO(WeaponPoolType type, Transform parent = null)
    {
        return GetPoolGO<PoolTick>("Pool/Weapon/" + type, parent);
    }
}
