/// <summary>
/// One pack of RefGiftList.
/// </summary>
public class GiftData
{
	public int Id;
	/// <summary>
	/// Price in real money as shown.
	/// </summary>
	public string Price;
	/// <summary>
	/// Diamonds in the pack.
	/// </summary>
	public int RewardCT;
	/// <summary>
	/// Hero eggs in the pack.
	/// </summary>
	public int RewardHeroCount;
	public int NameId;
}
