/// <summary>
/// The kind of a rune skill (RuneSkillData.SkillType): which rune table holds its action part and
/// which parser builds it.
/// </summary>
public enum RuneSkillType
{
    /// <summary>
    /// A ball shot (fly rune).
    /// </summary>
    Ball,
    /// <summary>
    /// An area cast (AreaRune).
    /// </summary>
    Area,
    /// <summary>
    /// A scripted skill (SpecialRuneData, built by ParseRune_Special).
    /// </summary>
    Special,
}
