/// <summary>
/// Gift settings for one egg level (RefGiftThrowerConfigList).
/// </summary>
public class GiftThrowerConfig
{
	/// <summary>
	/// The egg level: the player's highest hero level.
	/// </summary>
	public int Id;
	/// <summary>
	/// Hero level inside the airdrop egg.
	/// </summary>
	public int GiftLevel;
	/// <summary>
	/// Range of hero levels inside a video gift.
	/// </summary>
	public int VideoGiftMinLevel;
	public int VideoGiftMaxLevel;
	/// <summary>
	/// Seconds between two airdrops.
	/// </summary>
	public int GiftTime;
}
