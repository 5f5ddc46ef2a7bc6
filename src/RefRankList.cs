using System.Collections.Generic;

/// <summary>
/// Rank tiers by rank points (GameDataManager.PlayerRank). itemId is the tier number 1..Count.
/// </summary>
public class RefRankList : RefBase
{
	public List<RefNewRank> refList = new List<RefNewRank>();

	protected override void ParseData(string _text)
	{
		refList.AddRange(ParseRows<RefNewRank>(_text));
		refList.Sort((a, b) => a.itemId.CompareTo(b.itemId));
	}

	protected override void ClearData()
	{
		refList.Clear();
	}

	/// <summary>
	/// The tier whose point range holds _rankPoints, or null when no tier does.
	/// </summary>
	public RefNewRank GetCurrRank(int _rankPoints)
	{
		for (int i = 0; i < refList.Count; i++)
		{
			if (_rankPoints >= refList[i].minRank && _rankPoints <= refList[i].maxRank)
			{
				return refList[i];
			}
		}
		return null;
	}

	/// <summary>
	/// The tier with this itemId, or null.
	/// </summary>
	public RefNewRank GetNewRankByItemId(int _itemId)
	{
		for (int i = 0; i < refList.Count; i++)
		{
			if (refList[i].itemId == _itemId)
			{
				return refList[i];
			}
		}
		return null;
	}
}
