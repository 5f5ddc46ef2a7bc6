/// <summary>
/// A guided ball: where it ends (or is set off by the second press of its skill) its chained
/// missiles start, homing in on the target.
/// </summary>
public class SkillPerfFlyCurveFollow : SkillPerfSpecial_NextSkill
{
    public SkillPerfFlyCurveFollow(SubSkillBase subSkill) : base(subSkill)
    {
    }
}
