/// <summary>
/// A charged blow: its damage grows with the charge of the cast, like its size and reach.
/// </summary>
public class SkillPerfSpecial_Charge : SkillPerfSpecial
{
    public SkillPerfSpecial_Charge(SubSkillBase subSkill) : base(subSkill)
    {
    }

    public override void OnStart(SubSkillBase.SkillRun run)
    {
        base.OnStart(run);
        run.DamageRate *= run.ChargeRate;
    }
}
