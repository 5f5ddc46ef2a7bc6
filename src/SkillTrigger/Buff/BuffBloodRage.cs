/*
 * Raises skill damage in proportion to the owner's missing health, recomputing the bonus on every
 * interval tick.
 */
using UnityEngine;

namespace SkillTrigger.Buff
{
    public class BuffBloodRage : BuffPropertyBase
    {
        public BuffBloodRage() {
        }

        public override void StartLogic()
        {
            _curSuperpositionCount = 1;
            RefreshTime();
            FxInit();
            _addition = new BufferAddition();
            _additionOnce = new BufferAddition();
        }

        public override void IntervalTrigger()
        {
            base.IntervalTrigger();
            _owner.TotalAddition.RemoveProperty(_addition, false);
            // With maxHealth 1000, Health 600 and _buffValue 0.5, the bonus is 400/1000*100*0.5 =
            // 20. The 1f forces float division.
            _addition.SkillDamagePer = (_owner.maxHealth - _owner.Health) * 1f / (_owner.maxHealth) * 100 * _buffValue;
            _owner.TotalAddition.AddProperty(_addition);
        }

        public override void RefreshSuperposition()
        {
            base.RefreshSuperposition();
        }
    }
}
