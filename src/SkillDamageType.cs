/// <summary>
/// How a SkillSystem object deals its damage on contact.
/// </summary>
public enum SkillDamageType
{
    /// <summary>
    /// A bullet: damages each enemy it touches and ends when its hitTimes run out.
    /// </summary>
    Skill_Bullet,
    /// <summary>
    /// One hit on contact (areas, heals).
    /// </summary>
    Skill_Once,
    /// <summary>
    /// Bounces from the first enemy hit to the next one nearby.
    /// </summary>
    Skill_Bounce,
    /// <summary>
    /// Follows one target (tracePlayerID) and hits only it.
    /// </summary>
    Skill_Trace,
    /// <summary>
    /// An area that hits everyone in it every intervalTime.
    /// </summary>
    Skill_AreaContinueHit,
}
