/// <summary>
/// The weapon's skill: it is charged by holding (PlayerCtrl.PressTime) and reaches 20 % further, and
/// grows, for every second of true charge.
/// </summary>
public class SkillEntityCharge : SkillEntityBase
{
    public const float ChargePerSecond = 0.2f;

    public SkillEntityCharge(CharacterBaseCtrl ctrl, RuneSkillData data, SkillMain skillMain) : base(ctrl, data, skillMain)
    {
    }

    protected override float GetChargeRate()
    {
        PlayerCtrl pc = _ctrl as PlayerCtrl;
        return pc != null ? 1 + ChargePerSecond * pc.TrullyPressTime : 1f;
    }
}
