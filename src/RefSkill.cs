/// <summary>
/// One skill of RefSkillList.
/// </summary>
public class RefSkill
{
	public int skillId;
	/// <summary>
	/// The skill's tags separated by "|" (Projectile, Channel, Move).
	/// </summary>
	public string skillTag;
}
