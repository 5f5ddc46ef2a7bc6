/// <summary>
/// Skill 6002: a turret from the weapon pool set down at the cast's birth point, hitting enemies
/// around it every half second while it stands.
/// </summary>
public class SkillEvent_ID6002 : BaseSkillEvent
{
    public override void SkillActionLocal(SkillParameterData spd)
    {
        UnityEngine.GameObject go = WeaponPool.instance.GetGO(WeaponPoolType.SKILL_ID_6002);
        go.transform.position = spd.bornV3 != UnityEngine.Vector3.zero ? spd.bornV3 : _pc.transform.position;
        if (go.GetComponent<UnityEngine.Collider>() == null)
        {
            UnityEngine.SphereCollider sphere = go.AddComponent<UnityEngine.SphereCollider>();
            sphere.isTrigger = true;
            sphere.radius = _info != null && _info.skillRange > 0 ? _info.skillRange : ObjectRadius;
        }
        SkillSystem ss = go.GetComponent<SkillSystem>();
        if (ss == null)
        {
            ss = go.AddComponent<SkillSystem>();
        }
        ss.SetEffect(_pc.GetSelfSkillEffectList(_skillId));
        SkillSystemPara ssp = NewPara(spd, SkillDamageType.Skill_AreaContinueHit);
        ssp.needFly = false;
        ss.Start_CircleSkill(ssp);
    }
}
