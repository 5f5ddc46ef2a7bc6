namespace SkillTrigger.Buff
{
    /// <summary>
    /// playerStateNum slots counting the stat buffs in force (after the PlayerState.Type slots).
    /// </summary>
    public enum PropertyIndex
    {
        SuckBlood = 33,
        CanUpCd = 34,
        CanUpSkillCritical = 37,
        CanUpSkillDamage = 38,
        CanUpSkillDamageByDebuff = 39,
        CanUpSkillDamageByHealth = 40,
    }
}
