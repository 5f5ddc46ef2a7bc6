/// <summary>
/// One row of RefSpecialRuneDataList: the action part of a special rune skill.
/// </summary>
public class SpecialRuneData
{
	public string Id;
	public int Type;
	/// <summary>
	/// 2 aims at the target's position.
	/// </summary>
	public int PointerType;
	/// <summary>
	/// Number of stages (1..3) the skill casts.
	/// </summary>
	public int MaxSkillStep;
	public float Duration;
	public float MutipleInterval;
}
