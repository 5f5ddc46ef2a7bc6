/// <summary>
/// Bean kinds named apart from their pool objects (CreateBeans takes the BuildingPoolType number).
/// </summary>
public enum BeanType
{
    /// <summary>
    /// What a broken treasure box drops: crystal keys, which open the map's traps.
    /// </summary>
    Box = (int)BuildingPoolType.BEAN_6_CrystalKey,
}
