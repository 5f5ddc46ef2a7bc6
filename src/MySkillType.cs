/// <summary>
/// Kinds of skills named by RefSkill tags (compared by name): PASSIVE skills come from skill beans.
/// </summary>
public enum MySkillType
{
    PASSIVE,
}
