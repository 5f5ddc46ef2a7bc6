/// <summary>
/// Rank tiers by rank points (GameDataManager.PlayerRank). itemId is the tier number 1..Count.
/// </summary>
public class RefRankList : RefListBase<RefNewRank>
{
	protected override void ParseData(string _text)
	{
		base.ParseData(_text);
		refList.Sort((a, b) => a.itemId.CompareTo(b.itemId));
	}

	/// <summary>
	/// The tier whose point range holds _rankPoints, or null when no tier does.
	/// </summary>
	public RefNewRank GetCurrRank(int _rankPoints)
	{
		return refList.Find(r => _rankPoints >= r.minRank && _rankPoints <= r.maxRank);
	}

	/// <summary>
	/// The tier with this itemId, or null.
	/// </summary>
	public RefNewRank GetNewRankByItemId(int _itemId)
	{
		return refList.Find(r => r.itemId == _itemId);
	}
}
