/// <summary>
/// Skills 2003 and 7001: a shot that flies to its target point over the skill's range and comes back
/// to the caster (SkillSystem.Start_CircleRoundSkill), hitting on the way.
/// </summary>
public class SkillEvent_ID2003 : BaseSkillEvent
{
    public override void SkillActionLocal(SkillParameterData spd)
    {
        SkillSystem ss = GetSkillObject(spd);
        SkillSystemPara ssp = NewPara(spd, SkillDamageType.Skill_Once);
        if (ssp.targetPos == UnityEngine.Vector3.zero)
        {
            ssp.targetPos = ss.transform.position + ss.transform.forward * (_info != null ? _info.skillRange : 10);
        }
        ssp.needFly = true;
        ss.Start_CircleRoundSkill(ssp);
        AddBullet(ss);
    }
}
