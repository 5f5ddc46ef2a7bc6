using System.Collections.Generic;

/// <summary>
/// Element runes.
/// </summary>
public class RefElementRuneList : RefBase
{
	private List<ElementRuneData> _rows = new List<ElementRuneData>();

	protected override void ParseData(string _text)
	{
		_rows.AddRange(ParseRows<ElementRuneData>(_text));
	}

	protected override void ClearData()
	{
		_rows.Clear();
	}
}
