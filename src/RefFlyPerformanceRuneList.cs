using System.Collections.Generic;

/// <summary>
/// Flight performances of runes.
/// </summary>
public class RefFlyPerformanceRuneList : RefBase
{
	private List<FlyPerformanceRuneData> _rows = new List<FlyPerformanceRuneData>();

	protected override void ParseData(string _text)
	{
		_rows.AddRange(ParseRows<FlyPerformanceRuneData>(_text));
	}

	protected override void ClearData()
	{
		_rows.Clear();
	}
}
