/// <summary>
/// Skill 4001: a whirlwind that goes through every fighter on its way (its hits do not end it).
/// </summary>
public class SkillEvent_ID4001 : BaseSkillEvent
{
    public const int PierceHits = 99;

    public override void SkillActionLocal(SkillParameterData spd)
    {
        SkillSystem ss = GetSkillObject(spd);
        SkillSystemPara ssp = NewPara(spd, SkillDamageType.Skill_Bullet);
        ssp.hitTimes = PierceHits;
        ss.StartMove(ssp);
        AddBullet(ss);
    }
}
