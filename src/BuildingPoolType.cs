/// <summary>
/// Objects of BuildingPool (GetBuildingGO): one prefab each, "Pool/Building/" + the name. The beans are
/// cast from the int bean type of the bean RPCs (0..6), so their order is fixed.
/// </summary>
public enum BuildingPoolType
{
    BEAN_1,
    BEAN_2,
    BEAN_3,
    BEAN_4_RedCrystal,
    BEAN_5_PassiveSK,
    BEAN_6_CrystalKey,
    BEAN_7_BossBall,
    EXPAdd,
}
