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
}
