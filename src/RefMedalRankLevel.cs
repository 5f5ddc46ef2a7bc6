/// <summary>
/// Rewards of one finishing place (RefMedalRankLevelList).
/// </summary>
public class RefMedalRankLevel
{
	/// <summary>
	/// Finishing place, 1 is first.
	/// </summary>
	public int level;
	/// <summary>
	/// Diamonds won, as a whole number.
	/// </summary>
	public string rewards;
	/// <summary>
	/// Rank points won or lost.
	/// </summary>
	public int exp;
}
