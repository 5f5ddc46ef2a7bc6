/// <summary>
/// Tags of a skill in RefSkillList (RefSkill.skillTag holds their names): what a reflect can do
/// with it.
/// </summary>
public enum SkillTag
{
    Projectile,
    Channel,
    Move,
}
