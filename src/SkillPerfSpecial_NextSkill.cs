/// <summary>
/// The chained sub-skills start where the object ended (a projectile's blast at its impact), facing
/// its heading there.
/// </summary>
public class SkillPerfSpecial_NextSkill : SkillPerfBase
{
    public SkillPerfSpecial_NextSkill(SubSkillBase subSkill) : base(subSkill)
    {
    }

    public override void OnObjectEnd(SubSkillBase.SkillRun run)
    {
        PlayNext(run, true, run.EndPos, run.EndHeading);
    }
}
