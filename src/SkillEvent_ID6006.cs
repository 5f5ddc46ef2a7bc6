/// <summary>
/// Skill 6006: a bouncing shot that jumps from the first enemy it hits to the next one nearby,
/// skillHitNum times (SkillSystem's bounce).
/// </summary>
public class SkillEvent_ID6006 : BaseSkillEvent
{
    public override void SkillActionLocal(SkillParameterData spd)
    {
        Shot(spd, SkillDamageType.Skill_Bounce);
    }
}
