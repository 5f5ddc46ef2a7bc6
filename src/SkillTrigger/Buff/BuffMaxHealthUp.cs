/*
 * Raises the owner's max-health percentage by _buffValue per stack and raises its StateMaxHealthUp
 * counter. At start, on each added stack and at finish, the owning client sends RPC_SetMaxHealth
 * to all clients. It is sent after the addition has changed, so the recomputation uses the new
 * value.
 */
namespace SkillTrigger.Buff
{
    /// <summary>
    /// 生命值上限提高
    /// </summary>
    public class BuffMaxHealthUp : BuffPropertyBase
    {
        public BuffMaxHealthUp() {
        }

        public override void StartLogic()
        {
            _addition = new BufferAddition();
            _additionOnce = new BufferAddition();

            _addition.PlayerHpPer = _buffValue;//生命值上限提高_buffValue
            _additionOnce.PlayerHpPer = _buffValue;//生命值上限提高_buffValue

            _owner.playerStateNum[(int)PlayerState.Type.StateMaxHealthUp]++;//增加状态

            // base.StartLogic registers _addition with TotalAddition, so this must come before the
            // RPC.
            base.StartLogic();
            if (_owner.photonView.IsMine)
            {
                _owner.photonView.RPC("RPC_SetMaxHealth", Photon.Pun.RpcTarget.All);
            }
        }

        public override void RefreshSuperposition()
        {
            // With _buffValue 0.2 and a cap of 3, _addition grows 0.2, 0.4, 0.6. A fourth stack
            // only refreshes the duration.
            if (_curSuperpositionCount < Info.SuperpositionMax)
            {
                _curSuperpositionCount++;
                // Removing without recalculating is enough here because AddProperty recalculates.
                _owner.TotalAddition.RemoveProperty(_addition, false);
                _addition += _additionOnce;
                _owner.TotalAddition.AddProperty(_addition);
                if (_owner.photonView.IsMine)
                {
                    _owner.photonView.RPC("RPC_SetMaxHealth",Photon.Pun.RpcTarget.All);
                }
            }
            RefreshTime();
        }

        public override void Finish()
        {
            // base.Finish removes _addition and recalculates before the RPC is sent.
            base.Finish();
            _owner.playerStateNum[(int)PlayerState.Type.StateMaxHealthUp]--;//减弱状态
            if (_owner.photonView.IsMine)
            {
                _owner.photonView.RPC("RPC_SetMaxHealth", Photon.Pun.RpcTarget.All);
            }
        }
    }
}
