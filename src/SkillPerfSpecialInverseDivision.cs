/// <summary>
/// A shot that splits into a fan where it ends: its chained shots start there, each turned by its
/// own yaw from the shot's heading, and pass over the target the shot hit.
/// </summary>
public class SkillPerfSpecialInverseDivision : SkillPerfSpecialDivision
{
    public SkillPerfSpecialInverseDivision(SubSkillBase subSkill) : base(subSkill)
    {
    }
}
