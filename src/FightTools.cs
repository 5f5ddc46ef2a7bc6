/// <summary>
/// Fight arithmetic shared by skills and buffs.
/// </summary>
public static class FightTools
{
    /// <summary>
    /// The amount an effect value of the attacker's skill comes to on the owner (damage or heal):
    /// the value raised by the attacker's skill damage bonus (SkillDamagePer 0.15 = +15 %). Without
    /// an attacker it is the value itself. Every damage type is scaled alike.
    /// </summary>
    public static float GetDamage(DamageType damageType, CharacterBaseCtrl atker, CharacterBaseCtrl owner, float value)
    {
        if (atker == null)
        {
            return value;
        }
        return value * (1 + atker.TotalAddition.Add.SkillDamagePer);
    }
}
