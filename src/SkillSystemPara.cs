using UnityEngine;

/// <summary>
/// The settings of one use of a SkillSystem object: its skill, damage, flight and hits.
/// </summary>
public class SkillSystemPara
{
    public int skillID;
    public SkillDamageType skillDamageType;
    /// <summary>
    /// Local move per physics step.
    /// </summary>
    public Vector3 speed;
    public Vector3 targetPos;
    public Vector3 targetDir;
    public PlayerCtrl shotPC;
    public int damage;
    public float damageRate = 1f;
    /// <summary>
    /// Seconds before the object goes back to its pool.
    /// </summary>
    public float stayTime;
    public bool needFly;
    public HitPoolType hitType;
    /// <summary>
    /// The caster's team.
    /// </summary>
    public int sideID;
    public bool isReflected;
    public long instanceID;
    /// <summary>
    /// Hits left (pierces of a bullet, bounces).
    /// </summary>
    public int hitTimes = 1;
    /// <summary>
    /// Seconds between two ticks of an area on the same target.
    /// </summary>
    public float intervalTime = 0.5f;
    /// <summary>
    /// Split generations left (7002).
    /// </summary>
    public int Step;
}
