/// <summary>
/// A channelled skill on the caster: while it plays, an interruption of the caster's channel
/// (PlayerCtrl.Base_ContinueSkillStop: stun, silence) stops it.
/// </summary>
public class SkillPerfSpecial : SkillPerfBase
{
    public SkillPerfSpecial(SubSkillBase subSkill) : base(subSkill)
    {
    }

    public override void OnStart(SubSkillBase.SkillRun run)
    {
        PlayerCtrl pc = run.Caster as PlayerCtrl;
        if (pc != null)
        {
            pc.continueSkillBreakOffCallback += run.Stop;
        }
    }

    public override void OnEnd(SubSkillBase.SkillRun run)
    {
        PlayerCtrl pc = run.Caster as PlayerCtrl;
        if (pc != null)
        {
            pc.continueSkillBreakOffCallback -= run.Stop;
        }
    }
}
