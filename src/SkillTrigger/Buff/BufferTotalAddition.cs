/*
 * Keeps the BufferAddition objects that buffs register, plus their sum _add. Caculate rebuilds the
 * sum each time: Reset puts _add back to base values, then each entry is added with the +
 * operator. Speed, damage reduction and crit are then clamped. Entries are stored by reference, so
 * _add only reflects a buff's changed values after a recalculation.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SkillTrigger.Buff
{
    /// <summary>
    /// 加成总和(由buffer里的加成列表计算而来的总加成)
    /// </summary>
    public class BufferTotalAddition
    {
        /// <summary>
        /// 加成总和
        /// </summary>
        private BufferAddition _add = new BufferAddition();

        /// <summary>
        /// Holds references, not copies. The same object added twice counts twice.
        /// </summary>
        private List<BufferAddition> _list = new List<BufferAddition>();

        public BufferTotalAddition()
        {
            Reset();
        }

        /// <summary>
        /// 增添对象总加成值
        /// </summary>
        public BufferAddition Add
        {
            // Always the same object, because Reset and + write into _add. A caller holding it
            // sees every later recalculation.
            get { return _add; }
        }

        /// <summary>
        /// 添加加成
        /// </summary>
        /// <param name="buffer"></param>
        public void AddProperty(BufferAddition buffer)
        {
            _list.Add(buffer);
            Caculate();
        }

        /// <summary>
        ///移除加成
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="calculate">是否计算</param>
        public void RemoveProperty(BufferAddition buffer, bool calculate)
        {
            // Matches by reference and removes only the first occurrence.
            int _length = _list.Count;
            for (int i = 0; i < _length; i++)
            {
                BufferAddition temp = _list[i];
                if (temp == buffer)
                {
                    _list.RemoveAt(i);
                    break;
                }
            }
            // With calculate false, _add keeps the old sum until the next AddProperty or Caculate.
            if (calculate) Caculate();
        }

        public void Clear()
        {
            Reset();
            _list.Clear();
        }

        private void Caculate()
        {
            int _length = _list.Count;
            Reset();
            for (int i = 0; i < _length; i++)
            {
                BufferAddition temp = _list[i];
                // The + operator mutates _add and returns it, so this assignment keeps the same
                // instance.
                _add = _add + temp;
            }

            // Speed entries of -0.3 and -0.4 give 1 - 0.7 = 0.3. A total of -1.0 would give 0,
            // which the clamp raises to 0.1.
            _add.PlayerSpeedPer = Mathf.Clamp(_add.PlayerSpeedPer, 0.1f, 1.5f);
            _add.DamageReductionValue = Mathf.Clamp(_add.DamageReductionValue, 0f, 1.5f);
            _add.SkillCriticalPer = Mathf.Clamp(_add.SkillCriticalPer, 0f, 0.25f);
        }

        private void Reset()
        {
            _add.SkillCd = 0;
            // Speed starts at 1 so that entries act as offsets from full speed. Every other field
            // starts at 0.
            _add.PlayerSpeedPer = 1;
            _add.PlayerHpPer = 0;
            _add.SkillDamagePer = 0;
            _add.DamageReductionValue = 0;
            _add.BeDamageInCreaseValue = 0;
            _add.DamageByDebuff = 0;
            _add.DamageByHealth = 0;
            _add.SkillCriticalPer = 0;
            _add.SuckBlood = 0;
            _add.ReflectDamage = 0;
            _add.ExpSpeed = 0;
            _add.AddSkillSize = 0;
            _add.AddSkillRange = 0;
            _add.AddSkillSpeed = 0;
            _add.AddSkillThrust = 0;
            _add.AddSkillDamage = 0;
        }
    }
}
