using UnityEngine;

namespace AI
{
    /// <summary>
    /// A robot's skill component: the skills of its AI rows, cast by AIControlComponent. It is
    /// ready to fire again once the last cast has played out (its delay and duration).
    /// </summary>
    public class AISkillComponent : SkillComponentBase
    {
        private float _readyTime;

        public bool ReadyFire
        {
            get { return Time.time >= _readyTime; }
        }

        /// <summary>
        /// Casts the skill turned by euler toward the aim position and the target player ("0" for
        /// none), for the kind of target its rune names.
        /// </summary>
        public void Fire(string skillId, Vector3 euler, Vector3 aim, string targetId)
        {
            RuneSkillData dt = SkillTrigger.ParseSkillTxt.Instance.AddRuneSkillData(skillId);
            UseSkill(skillId, new SkillTarget(euler, aim, targetId, (SkillTargetEnum)dt.RuneFxData.SkillTarget, false));
            _readyTime = Time.time + dt.RuneFxData.Delay + dt.GetDuration();
        }
    }
}
