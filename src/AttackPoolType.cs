/// <summary>
/// Cast effects of WeaponPool (GetAttackGO): one prefab each, "Pool/Attack/" + the name.
/// </summary>
public enum AttackPoolType
{
    ATK_SKILL_ID_1001,
    ATK_SKILL_ID_2001,
    ATK_SKILL_ID_2101,
    ATK_SKILL_ID_3003,
    ATK_SKILL_ID_3104,
    ATK_SKILL_ID_4002,
    ATK_SKILL_ID_4004,
    ATK_SKILL_ID_6002,
    ATK_SKILL_ID_6003,
    ATK_SKILL_ID_6006,
    ATK_SKILL_ID_6102_1,
    ATK_SKILL_ID_6102_2,
    ATK_SKILL_ID_6105,
    ATK_SKILL_ID_80001,
    ATK_SKILL_ID_80007,
}
