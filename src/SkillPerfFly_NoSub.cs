using UnityEngine;

/// <summary>
/// A piercing shot whose chained sub-skills burst on every target it hits, and not at the end of its
/// flight.
/// </summary>
public class SkillPerfFly_NoSub : SkillPerfFlyBase
{
    public SkillPerfFly_NoSub(SubSkillBase subSkill) : base(subSkill)
    {
    }

    public override void OnHit(SubSkillBase.SkillRun run, CharacterBaseCtrl target)
    {
        _subSkill.PlayNext(run, true, target.transform.position, run.Obj.transform.rotation);
    }

    public override void OnFinish(SubSkillBase.SkillRun run)
    {
    }
}
