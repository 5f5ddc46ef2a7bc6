/// <summary>
/// One row of RefAreaRuneList: the action part of an area rune skill.
/// </summary>
public class AreaRune
{
	public string Id;
	/// <summary>
	/// 1 is cast on the caster's own spot.
	/// </summary>
	public int AreaType;
}
