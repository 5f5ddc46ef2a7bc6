using System.Collections.Generic;

/// <summary>
/// Player levels: the experience needed to leave each level.
/// </summary>
public class RefLevelUpList : RefBase
{
	private List<LevelUpData> _rows = new List<LevelUpData>();
	private Dictionary<int, LevelUpData> _dict = new Dictionary<int, LevelUpData>();

	protected override void ParseData(string _text)
	{
		_rows.AddRange(ParseRows<LevelUpData>(_text));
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
	public LevelUpData GetDataByID(int _id)
	{
		LevelUpData _data;
		_dict.TryGetValue(_id, out _data);
		return _data;
	}
}
