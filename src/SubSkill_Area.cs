/// <summary>
/// An area sub-skill (a blast chained after a shot): its object stays where it is put, or follows
/// the caster when made so.
/// </summary>
public class SubSkill_Area : SubSkillBase
{
    private bool _followCaster;

    public SubSkill_Area(bool followCaster)
    {
        _followCaster = followCaster;
    }

    protected override bool AttachObject(bool scriptAttach)
    {
        return scriptAttach || _followCaster;
    }
}
