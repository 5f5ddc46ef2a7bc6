using UnityEngine;

/// <summary>
/// A jump of light: the caster travels with its trails and lands where they meet (DoubleFxFlyCurve's
/// end, stopped short of walls); the chained sub-skills start there.
/// </summary>
public class SkillPerfSpecial_LightJump : SkillPerfBase
{
    public SkillPerfSpecial_LightJump(SubSkillBase subSkill) : base(subSkill)
    {
    }

    public override void OnFinish(SubSkillBase.SkillRun run)
    {
        if (run.HasMoveTarget)
        {
            Vector3 dir = run.MoveTarget - run.Caster.transform.position;
            dir.y = 0;
            RaycastHit hit;
            float distance = dir.magnitude;
            int wallMask = (1 << LayerMask.NameToLayer("Wall")) | (1 << LayerMask.NameToLayer("AirWall"));
            if (distance > 0 && Physics.Raycast(run.Caster.transform.position, dir.normalized, out hit, distance, wallMask))
            {
                distance = Mathf.Max(0, hit.distance - 0.5f);
            }
            if (distance > 0)
            {
                run.Caster.transform.position += dir.normalized * distance;
            }
        }
        base.OnFinish(run);
    }
}
