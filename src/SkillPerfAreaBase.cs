/// <summary>
/// An area: its object stays where it was put and hits what is in it.
/// </summary>
public class SkillPerfAreaBase : SkillPerfBase
{
    public SkillPerfAreaBase(SubSkillBase subSkill) : base(subSkill)
    {
    }
}
