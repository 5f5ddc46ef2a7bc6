using System.Collections.Generic;

/// <summary>
/// Area performances of runes.
/// </summary>
public class RefAreaPerformanceRuneList : RefBase
{
	private List<AreaPerformanceRuneData> _rows = new List<AreaPerformanceRuneData>();

	protected override void ParseData(string _text)
	{
		_rows.AddRange(ParseRows<AreaPerformanceRuneData>(_text));
	}

	protected override void ClearData()
	{
		_rows.Clear();
	}
}
