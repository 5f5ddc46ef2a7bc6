using UnityEngine;

/// <summary>
/// Skill 6008: a shot thrown at the cast's target point that bursts there into an area hitting once.
/// </summary>
public class SkillEvent_ID6008 : BaseSkillEvent
{
    public override void SkillActionLocal(SkillParameterData spd)
    {
        if (spd.targetPos != Vector3.zero)
        {
            spd.bornV3 = spd.targetPos;
        }
        Circle(spd, SkillDamageType.Skill_Once);
    }
}
