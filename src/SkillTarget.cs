using UnityEngine;

/// <summary>
/// Where a skill goes: the heading (euler angles), the aim position, the aimed player ("0" for
/// none) and whom it works on. A sub-skill's own target holds its turn against the cast's
/// heading.
/// </summary>
public class SkillTarget
{
    public Vector3 Euler;
    public Vector3 Pos;
    public string TargetId;
    public SkillTargetEnum TargetType;
    /// <summary>
    /// The fifth constructor value; every caller passes false and nothing reads it.
    /// </summary>
    public bool FollowTarget;

    public SkillTarget(Vector3 euler, Vector3 pos, string targetId, SkillTargetEnum targetType, bool followTarget)
    {
        Euler = euler;
        Pos = pos;
        TargetId = targetId;
        TargetType = targetType;
        FollowTarget = followTarget;
    }
}
