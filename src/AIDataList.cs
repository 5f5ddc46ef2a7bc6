using System.Collections.Generic;

/// <summary>
/// Robot AI entries: each row is one condition/action pair (see AI.AIBase). AIConfigList groups
/// them into the configurations a robot runs.
/// </summary>
public class AIDataList : RefBase
{
	private Dictionary<int, AIData> _dict = new Dictionary<int, AIData>();

	protected override void ParseData(string _text)
	{
		List<AIData> _rows = ParseRows<AIData>(_text);
		for (int i = 0; i < _rows.Count; i++)
		{
			_dict[_rows[i].Id] = _rows[i];
		}
	}

	protected override void ClearData()
	{
		_dict.Clear();
	}

	public AIData GetDataByID(int _id)
	{
		AIData _data;
		_dict.TryGetValue(_id, out _data);
		return _data;
	}
}
