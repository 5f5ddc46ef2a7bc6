/*
 * Damage over time: each interval tick deals CeilToInt(_buffValue) to the owner, credited to the
 * shooter and the attacker. A value of 2.1 deals 3.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SkillTrigger.Buff
{
    /// <summary>
    /// 持续伤害
    /// </summary>
    public class BuffPoison : BuffBase
    {
        public BuffPoison() {
        }

        public override void IntervalTrigger()
        {
            base.IntervalTrigger();
            _owner.OnDamage(Mathf.CeilToInt(_buffValue), _info.shoterID, new List<SkillEffect>(), 0, _atker.transform);
        }
    }
}
