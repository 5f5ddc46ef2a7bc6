using System.Collections.Generic;

/// <summary>
/// Effects, sounds and targets of rune skills.
/// </summary>
public class RefRuneFxDataList : RefBase
{
	private List<RuneFxData> _rows = new List<RuneFxData>();

	protected override void ParseData(string _text)
	{
		_rows.AddRange(ParseRows<RuneFxData>(_text));
	}

	protected override void ClearData()
	{
		_rows.Clear();
	}

	/// <summary>
	/// The row with this Id, or null.
	/// </summary>
	public RuneFxData GetDataByID(string _id)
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
