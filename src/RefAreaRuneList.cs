using System.Collections.Generic;

/// <summary>
/// Area runes: the action part of a rune skill of the area kind.
/// </summary>
public class RefAreaRuneList : RefBase
{
	private List<AreaRune> _rows = new List<AreaRune>();

	protected override void ParseData(string _text)
	{
		_rows.AddRange(ParseRows<AreaRune>(_text));
	}

	protected override void ClearData()
	{
		_rows.Clear();
	}
}
