/// <summary>
/// Rewards of a battle by finishing place.
/// </summary>
public class RefMedalRankLevelList : RefDictBase<RefMedalRankLevel>
{
	protected override int GetKey(RefMedalRankLevel _row)
	{
		return _row.level;
	}

	/// <summary>
	/// The row of a finishing place (1 is first), or null.
	/// </summary>
	public RefMedalRankLevel GetDtByLevel(int _place)
	{
		return GetDataByID(_place);
	}
}
