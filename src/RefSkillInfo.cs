/// <summary>
/// One skill of RefSkillInfoList: the numbers of an event skill (BaseSkillEvent, SkillSystem) and its
/// attack animation.
/// </summary>
public class RefSkillInfo
{
    public int skillId;
    /// <summary>
    /// Reach of the skill.
    /// </summary>
    public float skillRange;
    /// <summary>
    /// Hits (pierces, bounces) or split generations of one shot.
    /// </summary>
    public int skillHitNum;
    /// <summary>
    /// Damage: skillValue + skillValueRate × the caster's max AP.
    /// </summary>
    public int skillValue;
    public float skillValueRate;
    /// <summary>
    /// Seconds a shot of the skill lives.
    /// </summary>
    public float skillDestroyTimes;
    /// <summary>
    /// Forward speed of a shot, units a second.
    /// </summary>
    public float skillSpeed;
    /// <summary>
    /// Range multipliers by passive level, "a|b|c".
    /// </summary>
    public string skillLevelUpDistance;
    /// <summary>
    /// Scales by passive level, "a|b|c".
    /// </summary>
    public string skillLevelUpScaleValue;
    /// <summary>
    /// The caster stands still while the attack animation plays.
    /// </summary>
    public bool skillDoNotMoveWhenAttack;
    /// <summary>
    /// Animator SkillNum of the attack.
    /// </summary>
    public int skillAniNum;
    /// <summary>
    /// Seconds a channelled skill plays.
    /// </summary>
    public float skillContinueTime;
    /// <summary>
    /// Seconds the attack animation lasts.
    /// </summary>
    public float skillAttackDelayTimes;
}
