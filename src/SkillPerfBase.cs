using UnityEngine;

/// <summary>
/// How a sub-skill plays out: its hooks are called as the sub-skill starts, spawns its object, hits,
/// loses its object and ends. The plain performance starts the chained sub-skills from the caster
/// once the sub-skill has played out.
/// </summary>
public class SkillPerfBase
{
    protected SubSkillBase _subSkill;

    public SkillPerfBase(SubSkillBase subSkill)
    {
        _subSkill = subSkill;
    }

    /// <summary>
    /// Before the first command.
    /// </summary>
    public virtual void OnStart(SubSkillBase.SkillRun run)
    {
    }

    /// <summary>
    /// The object is out and its own commands have started.
    /// </summary>
    public virtual void OnObjectStart(SubSkillBase.SkillRun run)
    {
    }

    /// <summary>
    /// The object hit a target.
    /// </summary>
    public virtual void OnHit(SubSkillBase.SkillRun run, CharacterBaseCtrl target)
    {
    }

    /// <summary>
    /// The object ended (lifetime, flight, hits or a wall); run.EndPos and EndHeading hold where.
    /// </summary>
    public virtual void OnObjectEnd(SubSkillBase.SkillRun run)
    {
    }

    /// <summary>
    /// All commands ran, movements and the object are over.
    /// </summary>
    public virtual void OnFinish(SubSkillBase.SkillRun run)
    {
        PlayNext(run, false, Vector3.zero, Quaternion.identity);
    }

    /// <summary>
    /// The run is over, played out or stopped: undo what OnStart set.
    /// </summary>
    public virtual void OnEnd(SubSkillBase.SkillRun run)
    {
    }

    /// <summary>
    /// Starts the chained sub-skills once per run.
    /// </summary>
    protected void PlayNext(SubSkillBase.SkillRun run, bool fromPoint, Vector3 point, Quaternion heading)
    {
        if (run.NextPlayed)
        {
            return;
        }
        run.NextPlayed = true;
        _subSkill.PlayNext(run, fromPoint, point, heading);
    }
}
