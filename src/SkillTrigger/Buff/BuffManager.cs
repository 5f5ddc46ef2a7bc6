/*
 * Holds one character's active buffs and routes stacking, updates and removal. AddBuff merges a
 * buff with any existing buff of the same Id unless stacking is ignored; otherwise it appends and
 * starts it. The removal methods call Finish or Interrupt on matching buffs and never delete
 * entries themselves. Only RemoveBuff takes an entry out of the list. Loops that can trigger
 * Finish run from the end, with an index check, so entries disappearing mid-loop skip nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace SkillTrigger.Buff
{
    /// <summary>
    /// buff管理器
    /// </summary>
    public class BuffManager
    {
        /// <summary>
        /// Buffs in the order they were added.
        /// </summary>
        private List<BuffBase> _list;
        /// <summary>
        /// The lookups use this count. It is refreshed after add and remove calls, so they see the
        /// list as it was after the last such call.
        /// </summary>
        int _length;

        public BuffManager()
        {
            _list = new List<BuffBase>();
        }

        public List<BuffBase> List
        {
            get { return _list; }
        }

        /// <summary>
        /// 添加buff
        /// </summary>
        /// <param name="buff"></param> 
        public void AddBuff(BuffBase buff)
        {
            bool isContainsBuff = false;
            int length = _list.Count;
            for (int i = 0; i < length; i++)
            {
                BuffBase temp = _list[i];
                // Every existing buff with the same Id is refreshed, and the incoming buff is then
                // discarded. If the new buff has IgnoreSuperposition set, it is always added, even
                // when its Id is already present.
                if (buff.Id == temp.Id && buff.IgnoreSuperposition == false)
                {
                    temp.RefreshSuperposition();
                    isContainsBuff = true;
                }
            }
            if (!isContainsBuff)
            {
                _list.Add(buff);
                // StartLogic runs only after the buff is in the list, so any removal it triggers
                // can find it.
                buff.StartLogic();
            }
            _length = _list.Count;
        }

        public void OnUpdate()
        {
            // Runs backward because UpdateLogic may end a buff and remove it, which shifts only
            // the entries after it.
            for (int i = _list.Count - 1; i >= 0; i--)
            {
                if (i >= _list.Count) continue; // a finish may also remove other buffs
                _list[i].UpdateLogic();
            }
        }

        public BuffBase GetBuff(SkillEffectType buffType)
        {
            // Returns the first buff of the given type, or null when there is none.
            for (int i = 0; i < _length; i++)
            {
                if (_list[i].Info.effectType == buffType)
                {
                    return _list[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Without force, buffs whose effectTime is -1 are kept. With force, they end too.
        /// </summary>
        public void RemoveAllBuff(bool force=false)
        {
            for (int i = _list.Count - 1; i >= 0; i--)
            {
                if (i >= _list.Count) continue; // a finish may also remove other buffs
                if (force || _list[i].Info.effectTime!=-1) //-1时无限持续
                {
                    _list[i].Finish();
                }
            }
            _length = _list.Count;

        }

        public void RemoveBuff(BuffBase buff)
        {
            // Removes only the first occurrence when the same buff appears twice.
            if (_list.Contains(buff))
            {
                _list.Remove(buff);
            }
            _length = _list.Count;
        }

        public void RemoveBuffById(string buffId)
        {
            for (int i = _list.Count - 1; i >= 0; i--)
            {
                if (i >= _list.Count) continue; // a finish may also remove other buffs
                // Finishes every buff with that Id, not only the first.
                if (_list[i].Id == buffId)
                    _list[i].Finish();
            }
            _length = _list.Count;
        }

        /// <summary>
        /// 移除所有减益
        /// </summary>
        public void RemoveAllDebuff()
        {
            for (int i = _list.Count - 1; i >= 0; i--)
            {
                if (i >= _list.Count) continue; // a finish may also remove other buffs
                BuffBase buff = _list[i];
                if (IsDeBuff(buff.Info.effectType))
                {
                    // Debuffs are interrupted rather than finished. Which types count as debuffs
                    // is decided by IsDeBuff.
                    buff.Interrupt();
                }
            }
            _length = _list.Count;
        }

        public void RemoveBuffByType(SkillEffectType type)
        {
            for (int i = _list.Count - 1; i >= 0; i--)
            {
                if (i >= _list.Count) continue; // a finish may also remove other buffs
                if (_list[i].Info.effectType == type)
                {
                    _list[i].Finish();
                }
            }
            _length = _list.Count;
        }

        public void RemoveBuffByType(SkillEffectType type, string withoutId)
        {
            for (int i = _list.Count - 1; i >= 0; i--)
            {
                if (i >= _list.Count) continue; // a finish may also remove other buffs
                // Ends all buffs of the type except those whose Id equals withoutId.
                if (_list[i].Info.effectType == type && _list[i].Id!=withoutId)
                {
                    _list[i].Finish();
                }
            }
            _length = _list.Count;
        }

        public void RemoveBuffByTypes(SkillEffectType[] types)
        {
            for (int i = _list.Count - 1; i >= 0; i--)
            {
                if (i >= _list.Count) continue; // a finish may also remove other buffs
                for (int j = 0; j < types.Length; j++)
                {
                    if (_list[i].Info.effectType == types[j])
                    {
                        _list[i].Finish();
                        // The break finishes a buff at most once, even if types lists its type
                        // more than once.
                        break;
                    }
                }
            }
            _length = _list.Count;
        }

        /// <summary>
        /// 判断BUFF是否存在
        /// <param name="type">判断Buff的类型</param>
        /// </summary>
        public bool IsBuffExistByType(SkillEffectType type)
        {
            for (int i = 0; i < _length; i++)
            {
                if (_list[i].Info.effectType == type)
                {
                    return true;
                }
            }
            return false;
        }

        public void InterruptBuffByType(SkillEffectType type)
        {
            for (int i = _list.Count - 1; i >= 0; i--)
            {
                if (i >= _list.Count) continue; // a finish may also remove other buffs
                if (_list[i].Info.effectType == type)
                {
                    _list[i].Interrupt();
                }
            }
            _length = _list.Count;
        }
        #region 私有方法
        /// <summary>
        /// 根据buff类型判断是否是debuff
        /// </summary>
        /// <param name="seType"></param>
        /// <returns></returns>
        public bool IsDeBuff(SkillEffectType seType)
        {
            // Exactly twelve types count as debuffs. Any type not listed returns false.
            bool isDeBuff = false;
            switch (seType)
            {
                case SkillEffectType.Silent:
                case SkillEffectType.Haul:
                case SkillEffectType.RemoveBuff:
                case SkillEffectType.STOP:
                case SkillEffectType.Stun:
                case SkillEffectType.SpeedDown:
                case SkillEffectType.WarlockShove:
                case SkillEffectType.BecomeSheep:
                case SkillEffectType.Poison:
                case SkillEffectType.Freeze:
                case SkillEffectType.Shove:
                case SkillEffectType.GroupDot:
                    isDeBuff = true;
                    break;
            }
            return isDeBuff;
        }
        #endregion

    }
}
