/// <summary>
/// Player levels: the experience needed to leave each level.
/// </summary>
public class RefLevelUpList : RefDictBase<LevelUpData>
{
	protected override int GetKey(LevelUpData _row)
	{
		return _row.Id;
	}
}
