/// <summary>
/// A shot that splits where it ends: its chained shots start there, each turned by its own yaw from
/// the shot's heading (a ring), and pass over the target the shot hit.
/// </summary>
public class SkillPerfSpecialDivision : SkillPerfSpecial_NextSkill
{
    public SkillPerfSpecialDivision(SubSkillBase subSkill) : base(subSkill)
    {
    }

    public override void OnObjectEnd(SubSkillBase.SkillRun run)
    {
        if (!run.NextPlayed)
        {
            run.NextPlayed = true;
            _subSkill.PlayNext(run, true, run.EndPos, run.EndHeading, run.LastHit);
        }
    }
}
