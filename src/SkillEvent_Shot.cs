/// <summary>
/// A shot skill: one bullet along the cast's angle; 2103 loops out to its target and back.
/// </summary>
public class SkillEvent_Shot : BaseSkillEvent
{
    public override void SkillActionLocal(SkillParameterData spd)
    {
        SkillSystem ss = Shot(spd, SkillDamageType.Skill_Bullet);
        if (_skillId == RefParameterOutPut.SKILL_ID_2103 && spd.targetPos != UnityEngine.Vector3.zero)
        {
            ss.SSP.needFly = false;
            ss.StartCircleFly(spd.targetPos, spd.step == 2);
        }
    }
}
