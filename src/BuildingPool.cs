using UnityEngine;

/// <summary>
/// Pool of the battle's ground objects: beans, crystals and the EXP popup (prefabs "Pool/Building/" + the type
/// name). Objects in use stay under poolObjStay_T; a PoolTick on each returns it (DestorySelf).
/// It belongs to the battle scene and is made there on first use.
/// </summary>
public class BuildingPool : BasePool
{
    private static BuildingPool _instance;

    [HideInInspector]
    public Transform poolObjStay_T;

    public static BuildingPool instance
    {
        get
        {
            if (_instance == null)
            {
                new GameObject("BuildingPool").AddComponent<BuildingPool>();
            }
            return _instance;
        }
    }

    private void Awake()
    {
        _instance = this;
        poolObjStay_T = new GameObject("PoolObjStay").transform;
        poolObjStay_T.SetParent(transform, false);
    }

    public GameObject GetBuildingGO(BuildingPoolType type)
    {
        return GetPoolGO<PoolTick>("Pool/Building/" + type, poolObjStay_T);
    }
}
