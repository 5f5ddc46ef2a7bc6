using System.Collections.Generic;

/// <summary>
/// Flying runes.
/// </summary>
public class RefFlyRuneDataList : RefBase
{
	private List<FlyRuneData> _rows = new List<FlyRuneData>();

	protected override void ParseData(string _text)
	{
		_rows.AddRange(ParseRows<FlyRuneData>(_text));
	}

	protected override void ClearData()
	{
		_rows.Clear();
	}
}
