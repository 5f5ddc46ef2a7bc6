using System;
using System.Collections.Generic;

/// <summary>
/// A skill with no object: it shows its effect on the caster for the cast's time and puts the
/// caster's own effects of the skill on it.
/// </summary>
public class SkillEvent_OnlyEffectSK : BaseSkillEvent
{
    public override void SkillActionLocal(SkillParameterData spd)
    {
        AttackPoolType fx;
        if (Enum.TryParse("ATK_SKILL_ID_" + _skillId, out fx))
        {
            _pc.CreateOneAttackEffect(fx, _pc.transform.position, spd.stayTime > 0 ? spd.stayTime : DefaultStayTime);
        }
        List<SkillEffect> effects = _pc.GetSelfSkillEffectList(_skillId);
        if (effects != null && _pc.photonView.IsMine)
        {
            _pc.SkillEffectSelfCheck(effects);
        }
    }
}
