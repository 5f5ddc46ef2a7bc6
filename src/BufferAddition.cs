/// <summary>
/// A set of float modifiers that buffs contribute to a player: speed, health, damage, crit,
/// cooldown, damage taken and skill shape. The + operator folds one set into another field by
/// field. BufferTotalAddition sums the registered sets with it to get the player's total.
/// </summary>
public class BufferAddition
{
    /// <summary>
    /// 生命值上限的百分比
    /// </summary>
    public float PlayerHpPer;

    /// <summary>
    /// BufferTotalAddition resets this field to 1 rather than 0 and clamps the total to 0.1–1.5.
    /// Entries therefore act as offsets from full speed.
    /// </summary>
    public float PlayerSpeedPer; //玩家速度百分比值
    public float SkillDamagePer; //技能伤害的百分比
    public float SuckBlood; //吸血百分比
    public float SkillCriticalPer; //普技技能暴击率
    public float SkillCd; //技能cd
    public float DamageReductionValue = 0; //技能伤害减免0.1 = 10%
    public float BeDamageInCreaseValue = 0; //受到伤害提高0.1= 10%
    public float ReflectDamage = 0; //反射伤害
    public float ExpSpeed;
    public float DamageByHealth = 0;//掉血的临时增益
    public float DamageByDebuff = 0;//掉血的减益

    public float AddSkillSize;//添加技能形状大小百分比
    public float AddSkillRange;//添加技能作用距离
    public float AddSkillDamage;//添加技能伤害
    public float AddSkillSpeed;//添加技能速度
    public float AddSkillThrust;//添加推力

    //运算符重载高级用法(类加减法)
    public static BufferAddition operator+(BufferAddition a, BufferAddition b)
    {
        // Adds each of b's fields into a itself and returns that same object. No new instance is
        // made, so x = x + y changes x in place, and every holder of a reference to a sees the new
        // values. b is left unchanged.
        a.SkillCd += b.SkillCd;
        a.PlayerSpeedPer += b.PlayerSpeedPer;
        a.SkillDamagePer += b.SkillDamagePer;
        a.PlayerHpPer += b.PlayerHpPer;
        a.DamageReductionValue += b.DamageReductionValue;
        a.BeDamageInCreaseValue += b.BeDamageInCreaseValue;
        a.DamageByHealth += b.DamageByHealth;
        a.DamageByDebuff += b.DamageByDebuff;
        a.SkillCriticalPer += b.SkillCriticalPer;
        a.SuckBlood += b.SuckBlood;
        a.ReflectDamage += b.ReflectDamage;
        a.ExpSpeed += b.ExpSpeed;
        a.AddSkillThrust += b.AddSkillThrust;
        a.AddSkillSize += b.AddSkillSize;
        a.AddSkillRange += b.AddSkillRange;
        a.AddSkillDamage += b.AddSkillDamage;
        a.AddSkillSpeed += b.AddSkillSpeed;
        return a;
    }
}
