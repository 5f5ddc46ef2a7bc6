using System.Collections.Generic;

/// <summary>
/// Rewards of a battle by finishing place.
/// </summary>
public class RefMedalRankLevelList : RefBase
{
	private Dictionary<int, RefMedalRankLevel> _dict = new Dictionary<int, RefMedalRankLevel>();

	protected override void ParseData(string _text)
	{
		List<RefMedalRankLevel> _rows = ParseRows<RefMedalRankLevel>(_text);
		for (int i = 0; i < _rows.Count; i++)
		{
			_dict[_rows[i].level] = _rows[i];
		}
	}

	protected override void ClearData()
	{
		_dict.Clear();
	}

	/// <summary>
	/// The row of a finishing place (1 is first), or null.
	/// </summary>
	public RefMedalRankLevel GetDtByLevel(int _place)
	{
		RefMedalRankLevel _data;
		_dict.TryGetValue(_place, out _data);
		return _data;
	}
}
