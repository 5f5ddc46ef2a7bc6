using Photon.Pun;
using UnityEngine;

/// <summary>
/// 死亡诅咒 (death curse): where the hero dies a curse area bursts (its event skill 80009, an area
/// hitting the enemies there once).
/// </summary>
public class HeroPassive_80009 : BaseHeroPassiveSkill
{
    private bool _wasDead;

    private void Update()
    {
        if (_pc == null || !_pc.photonView.IsMine)
        {
            return;
        }
        if (_pc.HasDead && !_wasDead)
        {
            SkillParameterData spd = new SkillParameterData();
            spd.skillID = _passiveId;
            spd.instanceID = _pc.GetBulletID();
            spd.playerID = _pc.OwnerID;
            spd.bornV3 = _pc.transform.position;
            _pc.photonView.RPC(PlayerCtrl.Method_RPC_SkillAction, RpcTarget.All, spd.ToJson().ToStringForJS());
            _pc.Base_RPC_HitEffectShow(RpcTarget.All, _pc.transform.position, HitPoolType.SKILL_ID_80009_Hit1, _pc.OwnerID, _passiveId);
        }
        _wasDead = _pc.HasDead;
    }
}
