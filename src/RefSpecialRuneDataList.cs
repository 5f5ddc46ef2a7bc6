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
}
