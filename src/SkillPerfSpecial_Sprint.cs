using System.Collections;
using UnityEngine;

/// <summary>
/// A sprint: while the skill's object (its aura, following the caster) lasts, the caster is in the
/// Sprinting state and dashes along the cast's heading at the skill's speed; a stun or silence ends
/// it (SkillPerfSpecial).
/// </summary>
public class SkillPerfSpecial_Sprint : SkillPerfSpecial
{
    /// <summary>
    /// Speed of a sprint whose skill data is not known.
    /// </summary>
    private const float DefaultSpeed = 10f;

    public SkillPerfSpecial_Sprint(SubSkillBase subSkill) : base(subSkill)
    {
    }

    public override void OnObjectStart(SubSkillBase.SkillRun run)
    {
        RuneSkillData dt = SkillTrigger.ParseSkillTxt.Instance.GetRuneSkillData(_subSkill.SkillId);
        float speed = (dt != null && dt.Speed > 0 ? dt.Speed : DefaultSpeed) * run.SpeedRate;
        run.Caster.playerStateNum[(int)PlayerState.Sprinting]++;
        run.Busy++;
        run.Caster.StartCoroutine(Sprint(run, Quaternion.Euler(0, run.Target.Euler.y, 0) * Vector3.forward, speed));
    }

    private IEnumerator Sprint(SubSkillBase.SkillRun run, Vector3 dir, float speed)
    {
        GameObject obj = run.Obj;
        CharacterBaseCtrl caster = run.Caster;
        while (run.Obj == obj && !run.ObjEnded && !run.Stopped && !caster.HasDead)
        {
            Vector3 motion = dir * speed * Time.deltaTime;
            if (caster.characterController != null && caster.characterController.enabled)
            {
                caster.characterController.Move(motion);
            }
            else
            {
                caster.transform.position += motion;
            }
            yield return null;
        }
        caster.playerStateNum[(int)PlayerState.Sprinting] = Mathf.Max(0, caster.playerStateNum[(int)PlayerState.Sprinting] - 1);
        run.Busy--;
    }
}
