/*
 * Base for buffs that change stats through the owner's TotalAddition. Subclasses fill _addition,
 * the running total, and _additionOnce, the per-stack increment, before calling base.StartLogic.
 * Stacking folds _additionOnce into _addition up to Info.SuperpositionMax. Finish removes the
 * addition.
 */
using UnityEngine;

namespace SkillTrigger.Buff
{
    /// <summary>
    /// 属性变化buff的基类
    /// </summary>
    public class BuffPropertyBase : BuffBase
    {

        protected BufferAddition _addition;
        protected BufferAddition _additionOnce;

        public BuffPropertyBase() {
        }

        public override void StartLogic()
        {
            base.StartLogic();
            _owner.TotalAddition.AddProperty(_addition);
        }

        public override void RefreshSuperposition()
        {
            if (_curSuperpositionCount < Info.SuperpositionMax)
            {
                _curSuperpositionCount = _curSuperpositionCount + 1;
                // Remove without recalculating, because the following AddProperty recalculates
                // anyway.
                _owner.TotalAddition.RemoveProperty(_addition, false);
                // The + operator writes into _addition itself. With an increment of 0.1, stacks
                // give 0.1, 0.2, 0.3.
                _addition += _additionOnce;
                _owner.TotalAddition.AddProperty(_addition);
            }
            // The duration is refreshed even when the cap is already reached.
            RefreshTime();
        }

        public override void Finish()
        {
            base.Finish();
            _owner.TotalAddition.RemoveProperty(_addition, true);
        }
    }

}
