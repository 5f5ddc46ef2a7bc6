using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An event skill of a player (added by PlayerCtrl.InitBaseEventWithID): a cast arrives as
/// SkillParameterData (RPC_SkillAction on every client, or SkillActionLocal on one) and puts out
/// SkillSystem objects, which fly, hit and end by themselves. Damage, reach and lifetime come from
/// the skill's RefSkillInfo.
/// </summary>
public class BaseSkillEvent : MonoBehaviour
{
    /// <summary>
    /// Radius of a skill object's trigger before its scale.
    /// </summary>
    public const float ObjectRadius = 0.5f;
    public const float DefaultStayTime = 3f;

    protected int _skillId;
    protected PlayerCtrl _pc;
    protected RefSkillInfo _info;

    public virtual void Init(int skillId, PlayerCtrl pc)
    {
        _skillId = skillId;
        _pc = pc;
        _info = BaseRefDataSingleton<RefSkillInfoList>.Instance.GetRefSkillInfoBySkillId(skillId);
    }

    /// <summary>
    /// A cast that came through RPC_SkillAction.
    /// </summary>
    public void SkillActionFromRPC(SkillParameterData spd)
    {
        SkillActionLocal(spd);
    }

    /// <summary>
    /// Plays a cast on this client.
    /// </summary>
    public virtual void SkillActionLocal(SkillParameterData spd)
    {
    }

    /// <summary>
    /// A skill object (pooled by the name "Skill_" + id; a trigger sphere with a SkillSystem and a
    /// PoolTick) at the cast's birth point and angle, or at the caster's shot point facing its
    /// model, with the caster's effects of the skill.
    /// </summary>
    protected SkillSystem GetSkillObject(SkillParameterData spd)
    {
        GameObject go = GamePool.instance.GetGO("Skill_" + _skillId, false);
        if (go.GetComponent<Collider>() == null)
        {
            SphereCollider sphere = go.AddComponent<SphereCollider>();
            sphere.isTrigger = true;
            sphere.radius = ObjectRadius;
        }
        if (go.GetComponent<PoolTick>() == null)
        {
            go.AddComponent<PoolTick>();
        }
        SkillSystem ss = go.GetComponent<SkillSystem>();
        if (ss == null)
        {
            ss = go.AddComponent<SkillSystem>();
        }
        go.transform.position = spd.bornV3 != Vector3.zero ? spd.bornV3 : (_pc.bulletShotPoint_T != null ? _pc.bulletShotPoint_T.position : _pc.transform.position);
        go.transform.rotation = spd.skillAngle != Vector3.zero ? Quaternion.Euler(spd.skillAngle) : _pc.characterAni.transform.rotation;
        go.transform.localScale = Vector3.one;
        go.SetActive(true);
        ss.SetEffect(_pc.GetSelfSkillEffectList(_skillId));
        return ss;
    }

    /// <summary>
    /// The settings of a cast's object: damage skillValue + skillValueRate × the caster's max AP,
    /// forward speed skillSpeed, hits skillHitNum, life the cast's stayTime (else skillDestroyTimes),
    /// and the hit effect of the skill's id.
    /// </summary>
    protected SkillSystemPara NewPara(SkillParameterData spd, SkillDamageType damageType)
    {
        SkillSystemPara ssp = new SkillSystemPara();
        ssp.skillID = _skillId;
        ssp.skillDamageType = damageType;
        ssp.shotPC = _pc;
        ssp.sideID = _pc.SideID;
        ssp.isReflected = spd.isReflect;
        ssp.instanceID = spd.instanceID;
        ssp.targetPos = spd.targetPos;
        ssp.Step = spd.step;
        ssp.damageRate = 1 + _pc.TotalAddition.Add.AddSkillDamage;
        HitPoolType hitType;
        ssp.hitType = Enum.TryParse("SKILL_ID_" + _skillId, out hitType) ? hitType : HitPoolType.HIT_EFFECT_NONE;
        float stayTime = _info != null ? _info.skillDestroyTimes : 0;
        ssp.stayTime = spd.stayTime > 0 ? spd.stayTime : (stayTime > 0 ? stayTime : DefaultStayTime);
        if (_info != null)
        {
            ssp.damage = _info.skillValue + Mathf.CeilToInt(_info.skillValueRate * _pc.ppData.playerMaxAp);
            ssp.hitTimes = Mathf.Max(1, _info.skillHitNum);
            ssp.speed = new Vector3(0, 0, _info.skillSpeed * Time.fixedDeltaTime);
            ssp.needFly = _info.skillSpeed > 0;
        }
        return ssp;
    }

    /// <summary>
    /// Keeps a flying object in the caster's bullet list (RPC_DestroyBullet, reflect and bounce find
    /// it there).
    /// </summary>
    protected void AddBullet(SkillSystem ss)
    {
        List<SkillSystem> list;
        if (!_pc.bulletDic.TryGetValue(_skillId, out list))
        {
            list = new List<SkillSystem>();
            _pc.bulletDic.Add(_skillId, list);
        }
        list.Add(ss);
    }

    /// <summary>
    /// A shot along the cast's angle: a bullet that pierces skillHitNum fighters.
    /// </summary>
    protected SkillSystem Shot(SkillParameterData spd, SkillDamageType damageType)
    {
        SkillSystem ss = GetSkillObject(spd);
        ss.StartMove(NewPara(spd, damageType));
        AddBullet(ss);
        return ss;
    }

    /// <summary>
    /// An area at the cast's birth point (the caster when none).
    /// </summary>
    protected SkillSystem Circle(SkillParameterData spd, SkillDamageType damageType)
    {
        SkillSystem ss = GetSkillObject(spd);
        SkillSystemPara ssp = NewPara(spd, damageType);
        ssp.needFly = false;
        if (_info != null && _info.skillRange > 0)
        {
            ss.transform.localScale = Vector3.one * _info.skillRange;
        }
        ss.Start_CircleSkill(ssp);
        return ss;
    }
}
