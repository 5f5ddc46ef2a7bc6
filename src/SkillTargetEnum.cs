/// <summary>
/// Whom a skill works on, seen from its caster (RuneFxData.SkillTarget).
/// </summary>
public enum SkillTargetEnum
{
    Self,
    Enemy,
    /// <summary>
    /// Teammates, the caster not included.
    /// </summary>
    Teammate,
    /// <summary>
    /// The caster and its teammates.
    /// </summary>
    SeldAndTeammate,
}
