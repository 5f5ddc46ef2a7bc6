/// <summary>
/// Skill power bonuses by id.
/// </summary>
public class RefPowerList : RefDictBase<PowerData>
{
	protected override int GetKey(PowerData _row)
	{
		return _row.Id;
	}
}
