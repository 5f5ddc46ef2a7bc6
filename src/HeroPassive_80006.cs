using UnityEngine;

/// <summary>
/// 守护 (guard): when the hero's health falls below a third, it cannot be hurt for GuardTime seconds;
/// then the guard rests for Cooldown seconds.
/// </summary>
public class HeroPassive_80006 : BaseHeroPassiveSkill
{
    public const float GuardTime = 2f;
    public const float Cooldown = 30f;

    private float _readyTime;

    private void Update()
    {
        if (Time.time < _readyTime || !IsActive || _pc.Health * 3 >= _pc.maxHealth)
        {
            return;
        }
        _readyTime = Time.time + Cooldown;
        AddSelfEffect(SkillEffectType.Invincible, 0, GuardTime);
        ShowFx(HitPoolType.SKILL_ID_80006);
    }
}
