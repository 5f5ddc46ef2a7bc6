/*
 * Healing buff. StartLogic converts the raw value through FightTools.GetDamage and raises the
 * StateNotBlultTreat counter. The master client heals once at once, and each interval tick heals
 * again by CeilToInt of the value. Stacking recomputes the heal from _info.effectValue multiplied
 * by the stack count.
 */
using System;
using Photon.Pun;
using UnityEngine;

namespace SkillTrigger.Buff
{
    /// <summary>
    /// 治疗
    /// </summary>
    public class BuffRecoverHP : BuffBase
    {
        public BuffRecoverHP() {
        }

        public override void StartLogic()
        {
            // Overwrites _buffValue with the converted amount, so later ticks heal this converted
            // value.
            _buffValue = FightTools.GetDamage(_info.damageType, _atker, _owner, _buffValue);
            _owner.playerStateNum[(int)PlayerState.Type.StateNotBlultTreat]++;//禁回血状态
            _owner.Base_RefreshState();//立刻刷新状态
            if (PhotonNetwork.IsMasterClient)
            {
                _owner.Base_AddBlood(Mathf.CeilToInt(_buffValue),false);
            }
            base.StartLogic();
        }

        public override void RefreshSuperposition()
        {
            if (_curSuperpositionCount < Info.SuperpositionMax)
            {
                _curSuperpositionCount = _curSuperpositionCount + 1;
                // Computed from the base value rather than by adding to the current one.
                // effectValue 10 at 3 stacks gives GetDamage of 30.
                _buffValue = FightTools.GetDamage(_info.damageType, _atker, _owner, _info.effectValue * _curSuperpositionCount);
            }
            RefreshTime();
        }

        public override void IntervalTrigger()
        {
            base.IntervalTrigger();
            _owner.Base_AddBlood(Mathf.CeilToInt(_buffValue), true);
        }

        public override void Finish()
        {
            // Lowered only when positive, and the state is refreshed only in that case.
            if (_owner.playerStateNum[(int)PlayerState.Type.StateNotBlultTreat] > 0)
            {
                _owner.playerStateNum[(int)PlayerState.Type.StateNotBlultTreat]--;
                _owner.Base_RefreshState();
            }

            base.Finish();
        }
    }
}
