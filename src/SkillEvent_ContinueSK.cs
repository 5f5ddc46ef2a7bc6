/// <summary>
/// A channelled skill (1005, 2008, 3103): an area on the caster that hits every half second for
/// skillContinueTime, ended early when the caster's channel is broken (stun, silence).
/// </summary>
public class SkillEvent_ContinueSK : BaseSkillEvent
{
    public override void SkillActionLocal(SkillParameterData spd)
    {
        if (spd.stayTime <= 0 && _info != null && _info.skillContinueTime > 0)
        {
            spd.stayTime = _info.skillContinueTime;
        }
        spd.bornV3 = _pc.transform.position;
        SkillSystem ss = Circle(spd, SkillDamageType.Skill_AreaContinueHit);
        ss.transform.SetParent(_pc.transform, true);
        long instanceID = spd.instanceID;
        _pc.continueSkillBreakOffCallback += () =>
        {
            if (ss != null && ss.gameObject.activeSelf && ss.SSP.instanceID == instanceID)
            {
                ss.DestroyBulletByRPC_WithNoEffect();
            }
        };
    }
}
