using System.Collections.Generic;

/// <summary>
/// Runes.
/// </summary>
public class RefRuneList : RefBase
{
	private List<RuneData> _rows = new List<RuneData>();

	protected override void ParseData(string _text)
	{
		_rows.AddRange(ParseRows<RuneData>(_text));
	}

	protected override void ClearData()
	{
		_rows.Clear();
	}
}
