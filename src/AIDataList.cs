/// <summary>
/// Robot AI entries: each row is one condition/action pair (see AI.AIBase). AIConfigList groups
/// them into the configurations a robot runs.
/// </summary>
public class AIDataList : RefDictBase<AIData>
{
	protected override int GetKey(AIData _row)
	{
		return _row.Id;
	}
}
