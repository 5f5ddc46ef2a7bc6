using System.Collections.Generic;

/// <summary>
/// Special runes: the action part of a rune skill of the special kind.
/// </summary>
public class RefSpecialRuneDataList : RefBase
{
	private List<SpecialRuneData> _rows = new List<SpecialRuneData>();

	protected override void ParseData(string _text)
	{
		_rows.AddRange(ParseRows<SpecialRuneData>(_text));
	}

	protected override void ClearData()
	{
		_rows.Clear();
	}

	/// <summary>
	/// The row with this Id, or null.
	/// </summary>
	public SpecialRuneData GetDataByID(string _id)
	{
		for (int i = 0; i < _rows.Count; i++)
		{
			if (_rows[i].Id == _id)
			{
				return _rows[i];
			}
		}
		return null;
	}
}
