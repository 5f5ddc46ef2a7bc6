/// <summary>
/// A mine: it lies hidden until the first target steps on it, then shows as it goes off.
/// </summary>
public class SkillPerfSpecial_Landmine : SkillPerfBase
{
    public SkillPerfSpecial_Landmine(SubSkillBase subSkill) : base(subSkill)
    {
    }

    public override void OnHit(SubSkillBase.SkillRun run, CharacterBaseCtrl target)
    {
        _subSkill.ShowObject(run);
    }
}
