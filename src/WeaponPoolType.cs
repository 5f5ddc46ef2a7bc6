/// <summary>
/// Skill objects of WeaponPool (GetGO): one prefab each, "Pool/Weapon/" + the name.
/// </summary>
public enum WeaponPoolType
{
    SKILL_ID_6002,
    SKILL_THUNDER_PUNISH,
}
