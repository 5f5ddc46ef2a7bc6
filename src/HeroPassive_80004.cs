using UnityEngine;

/// <summary>
/// 幻影 (phantom): every Interval seconds the hero gets one blessing at random: a sprint, a heal of
/// a tenth of its health, or more skill damage.
/// </summary>
public class HeroPassive_80004 : BaseHeroPassiveSkill
{
    public const float Interval = 15f;
    public const float BlessTime = 3f;
    public const float DamageUp = 0.2f;

    private float _nextTime;

    public override void Init(PlayerCtrl pc, int passiveId)
    {
        base.Init(pc, passiveId);
        _nextTime = Time.time + Interval;
    }

    private void Update()
    {
        if (Time.time < _nextTime || !IsActive)
        {
            return;
        }
        _nextTime = Time.time + Interval;
        switch (Random.Range(0, 3))
        {
            case 0:
                AddSelfEffect(SkillEffectType.Sprint, 0, BlessTime);
                ShowFx(HitPoolType.SKILL_ID_80004_Speed);
                break;
            case 1:
                _pc.photonView.RPC("RPC_AddHP", Photon.Pun.RpcTarget.All, Mathf.CeilToInt(_pc.maxHealth * 0.1f), _pc.OwnerID);
                ShowFx(HitPoolType.SKILL_ID_80004_Blood);
                break;
            default:
                AddSelfEffect(SkillEffectType.SkillDamageUp, DamageUp, BlessTime);
                ShowFx(HitPoolType.SKILL_ID_80004_Attack);
                break;
        }
    }
}
