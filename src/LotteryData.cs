/// <summary>
/// One sector of the lottery wheel (RefLotteryList).
/// </summary>
public class LotteryData
{
	/// <summary>
	/// Sector 1..6, clockwise.
	/// </summary>
	public int Id;
	/// <summary>
	/// 1 multiplier, 2 diamonds, 3 gold (times the base gold of the top hero).
	/// </summary>
	public int RewardType;
	public float RewardValue;
	/// <summary>
	/// Weight out of 1000.
	/// </summary>
	public int Weight;
	/// <summary>
	/// Language id of the sector's label.
	/// </summary>
	public int NameId;
}
