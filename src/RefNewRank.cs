/// <summary>
/// One rank tier of RefRankList.
/// </summary>
public class RefNewRank
{
	/// <summary>
	/// Tier number, 1 the lowest.
	/// </summary>
	public int itemId;
	/// <summary>
	/// Lowest and highest rank points of the tier.
	/// </summary>
	public int minRank;
	public int maxRank;
	/// <summary>
	/// Sprite name of the tier badge.
	/// </summary>
	public string icon;
	public int nameId;

	public string GetName()
	{
		return BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(nameId);
	}
}
