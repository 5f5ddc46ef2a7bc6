/*
 * Buffs whose only effect is a player-state slot held for their duration. StartLogic maps
 * _info.effectType to a playerStateNum slot and sets it. Finish undoes the change, then refreshes
 * the owner's state and runs the base logic. Most slots are counters raised by one and lowered by
 * one with a floor of zero, so overlapping buffs keep a state until the last ends. Shield, Jump
 * and Honor assign 1 and 0 instead, so the first such buff to end clears the state. Interrupt adds
 * a networked reset for Invisible and Vacuum only.
 */
using Photon.Pun;
using UnityEngine;

namespace SkillTrigger.Buff
{
    /// <summary>
    /// 单纯持续一伤时间的buffBase
    /// </summary>
    public class BuffJustTimer : BuffBase
    {
        public BuffJustTimer() { }

        public override void StartLogic()
        {
            // Effect types with no case here change no slot but still refresh state and run
            // base.StartLogic.
            switch (_info.effectType)
            {
                case SkillEffectType.Invisible:
                    _owner.playerStateNum[(int)PlayerState.Type.CanNotBeLock]++;
                    break;
                case SkillEffectType.Shield:
                    // Assigned rather than counted. Finish writes 0 unconditionally, so
                    // overlapping shields all drop at the first Finish.
                    _owner.playerStateNum[(int) PlayerState.Type.BeInvincible]=1;
                    break;
                case SkillEffectType.Vacuum:
                    _owner.playerStateNum[(int)PlayerState.Type.BePulling]++;
                    break;
                case SkillEffectType.Freeze:
                    _owner.playerStateNum[(int)PlayerState.Type.BanSkill]++;
                    break;
                case SkillEffectType.Reflect: //反射
                    _owner.playerStateNum[(int)PlayerState.Type.ReflectShoot]++;
                    break;
                case SkillEffectType.SuperReflect: //高级反射
                    // Empties the owner's ReflectionSkills list before ReflectAny is raised.
                    _owner.ReflectionSkills.Clear();
                    _owner.playerStateNum[(int)PlayerState.Type.ReflectAny]++;
                    break;
                case SkillEffectType.STOP:
                    _owner.playerStateNum[(int)PlayerState.Type.ForbidAttack]++;//禁攻击
                    break;
                case SkillEffectType.Invincible:
                    _owner.playerStateNum[(int)PlayerState.Type.BeInvincibleAndSuckBlood]++;
                    break;
                case SkillEffectType.Athanasy:
                    _owner.playerStateNum[(int)PlayerState.Type.WaitZeroHp]++;
                    break;
                case SkillEffectType.Imprison: //临时囚禁状态
                    _owner.playerStateNum[(int)PlayerState.Type.StateImprisoned]++;
                    break;
                case SkillEffectType.ImmuneDeBuff: //免疫Debuff
                    _owner.playerStateNum[(int)PlayerState.Type.ImmuneControl]++;
                    break;
                case SkillEffectType.Jump: //跳跃
                    // Besides the flag, this disables collisions between layer 12 and itself.
                    // Physics.IgnoreLayerCollision is scene-wide, so it affects every object on
                    // that layer, not only the owner.
                    _owner.playerStateNum[(int)PlayerState.Type.StateLeaped]=1;
                    Physics.IgnoreLayerCollision(12, 12);
                    break;
                case SkillEffectType.Honor: //全抗性
                    // Assigned as 1. Finish sets it back to 0 when it is positive.
                    _owner.playerStateNum[(int)PlayerState.Type.LifeAll]=1;
                    break;
                case SkillEffectType.Silent:
                    // The same counter BuffBecomeSheep uses, so both sources of silence add to one
                    // count.
                    this._owner.playerStateNum[(int)PlayerState.Type.NormalSkillCanNotUse]++;
                    this._owner.Base_ContinueSkillStop();
                    // Only the local, non-robot player's button UI is silenced, and only when it
                    // is not silenced already, so repeated silences don't re-run it.
                    if (!_owner.isRobot&&_owner.photonView.IsMine&&PlayerButtonEventReg.instance.inSilence==false)
                            {
                              DebugGame.Log("被敌人命中...沉默中...", DebugColor.Yellow);
                              PlayerButtonEventReg.instance.SilenceAllRuneSkill(true);
                        }
                    break;
                case SkillEffectType.HideSkin: //隐身
                    this._owner.playerStateNum[(int)PlayerState.Type.InvisibleRole]++;
                    break;
                case SkillEffectType.Stun:
                    this._owner.playerStateNum[(int)PlayerState.Type.Stun]++;//眩晕;
                    break;
            }
            // Refreshes after the slot changes so the derived state reflects them, then hands over
            // to base.StartLogic.
            _owner.Base_RefreshState();
            base.StartLogic();
        }

        public override void Finish()
        {
            // Each counted slot is lowered only when positive, which keeps it at zero or above.
            switch (_info.effectType)
            {
                case SkillEffectType.Invisible:
                    if (_owner.playerStateNum[(int)PlayerState.Type.CanNotBeLock] > 0)
                    {
                        _owner.playerStateNum[(int)PlayerState.Type.CanNotBeLock]--;
                    }
                    break;
                case SkillEffectType.Shield:
                    // Cleared without checking the count; see the assignment in StartLogic.
                    _owner.playerStateNum[(int) PlayerState.Type.BeInvincible]=0;
                    break;
                case SkillEffectType.Vacuum:
                    if (_owner.playerStateNum[(int)PlayerState.Type.BePulling] > 0)
                    {
                        _owner.playerStateNum[(int)PlayerState.Type.BePulling]--;
                    }
                    break;
                case SkillEffectType.Freeze:
                    if (_owner.playerStateNum[(int)PlayerState.Type.BanSkill] > 0)
                    {
                        _owner.playerStateNum[(int)PlayerState.Type.BanSkill]--;
                    }
                    break;
                case SkillEffectType.Reflect: //反射
                    if (_owner.playerStateNum[(int)PlayerState.Type.ReflectShoot] > 0)
                    {
                        _owner.playerStateNum[(int)PlayerState.Type.ReflectShoot]--;
                    }
                    break;
                case SkillEffectType.SuperReflect: //高级反射
                    if (_owner.playerStateNum[(int)PlayerState.Type.ReflectAny] > 0)
                    {
                        _owner.playerStateNum[(int)PlayerState.Type.ReflectAny]--;
                    }
                    break;
                case SkillEffectType.STOP:
                    if (_owner.playerStateNum[(int)PlayerState.Type.ForbidAttack] > 0)
                    {
                        _owner.playerStateNum[(int)PlayerState.Type.ForbidAttack]--;//禁攻击
                    }
                    break;
                case SkillEffectType.Invincible:
                    if (_owner.playerStateNum[(int)PlayerState.Type.BeInvincibleAndSuckBlood] > 0)
                    {
                        _owner.playerStateNum[(int)PlayerState.Type.BeInvincibleAndSuckBlood]--;
                    }
                    break;
                case SkillEffectType.Athanasy:
                    if (_owner.playerStateNum[(int)PlayerState.Type.WaitZeroHp] > 0)
                    {
                        _owner.playerStateNum[(int)PlayerState.Type.WaitZeroHp]--;
                    }
                    break;
                case SkillEffectType.Imprison: //临时囚禁状态
                    if (_owner.playerStateNum[(int)PlayerState.Type.StateImprisoned] > 0)
                    {
                        _owner.playerStateNum[(int)PlayerState.Type.StateImprisoned]--;
                    }
                    break;
                case SkillEffectType.Honor: //全抗性
                    if (_owner.playerStateNum[(int)PlayerState.Type.LifeAll] > 0)
                    {
                        _owner.playerStateNum[(int)PlayerState.Type.LifeAll] = 0;
                    }
                    break;
                case SkillEffectType.ImmuneDeBuff:
                    if (_owner.playerStateNum[(int)PlayerState.Type.ImmuneControl] > 0)
                    {
                        _owner.playerStateNum[(int)PlayerState.Type.ImmuneControl]--;
                    }
                    break;
                case SkillEffectType.Jump: //跳跃
                    _owner.playerStateNum[(int)PlayerState.Type.StateLeaped]=0;
                    // Restores layer 12 self-collision for the whole scene.
                    Physics.IgnoreLayerCollision(12, 12, false);
                    break;
                case SkillEffectType.Silent:
                if (_owner.playerStateNum[(int)PlayerState.Type.NormalSkillCanNotUse] > 0)
                {
                    _owner.playerStateNum[(int)PlayerState.Type.NormalSkillCanNotUse]--; //移除沉默buff
                        }
                
                // The buttons are released only when the count reaches 0. With two silences
                // active, the first to end takes the count from 2 to 1 and leaves the UI silenced.
                // The second takes it to 0 and restores it.
                if (_owner.playerStateNum[(int)PlayerState.Type.NormalSkillCanNotUse]==0 && !_owner.isRobot&&_owner.photonView.IsMine&&PlayerButtonEventReg.instance.inSilence==true)
                        {
                            DebugGame.Log($"<Color=Yellow>沉默结束...</Color>");
                            PlayerButtonEventReg.instance.SilenceAllRuneSkill(false);
                        }
                    break;
                case SkillEffectType.HideSkin: //隐身
                    if (_owner.playerStateNum[(int)PlayerState.Type.InvisibleRole] > 0)
                    {
                        _owner.playerStateNum[(int)PlayerState.Type.InvisibleRole]--;
                    }
                    break;
                case SkillEffectType.Stun://眩晕
                    if (_owner.playerStateNum[(int)PlayerState.Type.Stun] > 0)
                    {
                        _owner.playerStateNum[(int)PlayerState.Type.Stun]--;
                    }
                    break;
            }
            // Same order as StartLogic: slot first, then refresh, then base logic.
            _owner.Base_RefreshState();
            base.Finish();
        }

        public override void Interrupt()
        {
            // Only Invisible and Vacuum add work here. All other types go straight to
            // base.Interrupt.
            switch (_info.effectType)
            {
                case SkillEffectType.Invisible:
                    // Only the master client sends this, so the reset reaches every client once.
                    // The second array carries the slot index paired with 0.
                    if (PhotonNetwork.IsMasterClient)
                    {
                        _owner.Base_RPC_ChangeTargetState(RpcTarget.All, new int[][]
                        {
                            new int[]{0,1}//小key
                            ,
                            new int[]{(int)PlayerState.Type.CanNotBeLock,0}//小value
                        });
                    }
                    break;
                case SkillEffectType.Vacuum:
                    if (PhotonNetwork.IsMasterClient)
                    {
                        _owner.Base_RPC_ChangeTargetState(RpcTarget.All, new int[][]
                        {
                            new int[]{0,1}//小key
                            ,
                            new int[]{(int)PlayerState.Type.BePulling,0}//小value
                        });
                    }
                    break;
            }
            base.Interrupt();
        }
    }
}
