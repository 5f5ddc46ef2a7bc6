using System.Collections.Generic;

/// <summary>
/// A mine sub-skill: a caster keeps at most MaxMines of its mines on the ground; laying one more
/// removes the oldest.
/// </summary>
public class SubSkill_Special_Landmine : SubSkillBase
{
    public const int MaxMines = 3;

    private List<SkillRun> _mines = new List<SkillRun>();

    public SubSkill_Special_Landmine()
    {
    }

    protected override void OnObjectSpawned(SkillRun run)
    {
        _mines.RemoveAll(mine => mine.ObjEnded);
        List<SkillRun> own = _mines.FindAll(mine => mine.Caster == run.Caster);
        if (own.Count >= MaxMines)
        {
            EndObject(own[0]);
            _mines.Remove(own[0]);
        }
        _mines.Add(run);
    }
}
