using System.Collections.Generic;

/// <summary>
/// Property runes.
/// </summary>
public class RefPropertyRuneList : RefBase
{
	private List<PropertyRuneData> _rows = new List<PropertyRuneData>();

	protected override void ParseData(string _text)
	{
		_rows.AddRange(ParseRows<PropertyRuneData>(_text));
	}

	protected override void ClearData()
	{
		_rows.Clear();
	}
}
