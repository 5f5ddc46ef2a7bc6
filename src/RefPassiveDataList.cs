using System.Collections.Generic;

/// <summary>
/// Passive skills (talents) by id.
/// </summary>
public class RefPassiveDataList : RefBase
{
	private Dictionary<string, PassiveData> _dict = new Dictionary<string, PassiveData>();

	public List<PassiveData> refList = new List<PassiveData>();

	protected override void ParseData(string _text)
	{
		List<PassiveData> _rows = ParseRows<PassiveData>(_text);
		refList.AddRange(_rows);
		for (int i = 0; i < _rows.Count; i++)
		{
			_dict[_rows[i].Id] = _rows[i];
		}
	}

	protected override void ClearData()
	{
		_dict.Clear();
		refList.Clear();
	}

	public PassiveData GetDataByID(string _id)
	{
		PassiveData _data;
		if (_id == null)
		{
			return null;
		}
		_dict.TryGetValue(_id, out _data);
		return _data;
	}
}
