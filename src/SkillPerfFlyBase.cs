/// <summary>
/// A shot: the object flies and ends at its first hit, a wall or the end of its flight; chained
/// sub-skills start from the caster afterwards.
/// </summary>
public class SkillPerfFlyBase : SkillPerfBase
{
    public SkillPerfFlyBase(SubSkillBase subSkill) : base(subSkill)
    {
    }
}
