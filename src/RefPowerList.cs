using System.Collections.Generic;

/// <summary>
/// Skill power bonuses by id.
/// </summary>
public class RefPowerList : RefBase
{
	private List<PowerData> _rows = new List<PowerData>();
	private Dictionary<int, PowerData> _dict = new Dictionary<int, PowerData>();

	protected override void ParseData(string _text)
	{
		_rows.AddRange(ParseRows<PowerData>(_text));
		for (int i = 0; i < _rows.Count; i++)
		{
			_dict[_rows[i].Id] = _rows[i];
		}
	}

	protected override void ClearData()
	{
		_rows.Clear();
		_dict.Clear();
	}

	/// <summary>
	/// The row with this Id, or null.
	/// </summary>
	public PowerData GetDataByID(int _id)
	{
		PowerData _data;
		_dict.TryGetValue(_id, out _data);
		return _data;
	}
}
