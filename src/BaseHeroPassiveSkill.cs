using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;

/// <summary>
/// A hero's own passive skill (PlayerCtrl.InitBaseHeroPassiveSkillByID adds it). It runs on the
/// hero's own client, where its effects are put on the hero and shown to all.
/// </summary>
public class BaseHeroPassiveSkill : MonoBehaviour
{
    protected PlayerCtrl _pc;
    protected int _passiveId;

    public virtual void Init(PlayerCtrl pc, int passiveId)
    {
        _pc = pc;
        _passiveId = passiveId;
    }

    /// <summary>
    /// True on the hero's own client while it is alive in a running battle.
    /// </summary>
    protected bool IsActive
    {
        get { return _pc != null && _pc.photonView.IsMine && !_pc.HasDead && _pc.Health > 0; }
    }

    /// <summary>
    /// Puts one effect of the passive on the hero for some seconds.
    /// </summary>
    protected void AddSelfEffect(SkillEffectType type, float value, float time)
    {
        SkillEffect se = new SkillEffect();
        se.skillId = _passiveId.ToString();
        se.shoterID = _pc.OwnerID;
        se.FxName = string.Empty;
        se.effectType = type;
        se.buffTarget = SkillEffect.BuffTargetType.Atker;
        se.buffProbability = 100;
        se.SuperpositionMax = 1;
        se.effectValue = value;
        se.effectInterval = -1;
        se.effectTime = time;
        _pc.SkillEffectSelfCheck(new List<SkillEffect> { se });
    }

    /// <summary>
    /// Shows a hit effect of the passive on the hero to all.
    /// </summary>
    protected void ShowFx(HitPoolType type)
    {
        _pc.Base_RPC_HitEffectShow(RpcTarget.All, _pc.transform.position, type, _pc.OwnerID, _passiveId);
    }
}
