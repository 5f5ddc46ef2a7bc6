using UnityEngine;

/// <summary>
/// A blink or jump: the caster cannot be hurt (Invincible) until the movement is over; the chained
/// sub-skills then start where it landed.
/// </summary>
public class SkillPerfSpecial_Flash : SkillPerfBase
{
    public SkillPerfSpecial_Flash(SubSkillBase subSkill) : base(subSkill)
    {
    }

    public override void OnStart(SubSkillBase.SkillRun run)
    {
        run.Caster.playerStateNum[(int)PlayerState.Invincible]++;
    }

    public override void OnEnd(SubSkillBase.SkillRun run)
    {
        int[] states = run.Caster.playerStateNum;
        states[(int)PlayerState.Invincible] = Mathf.Max(0, states[(int)PlayerState.Invincible] - 1);
    }
}
