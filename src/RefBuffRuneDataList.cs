using System.Collections.Generic;

/// <summary>
/// Buff runes.
/// </summary>
public class RefBuffRuneDataList : RefBase
{
	private List<BuffRuneData> _rows = new List<BuffRuneData>();

	protected override void ParseData(string _text)
	{
		_rows.AddRange(ParseRows<BuffRuneData>(_text));
	}

	protected override void ClearData()
	{
		_rows.Clear();
	}
}
