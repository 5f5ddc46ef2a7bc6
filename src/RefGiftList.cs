using System.Collections.Generic;

/// <summary>
/// Gift packs.
/// </summary>
public class RefGiftList : RefBase
{
	private List<GiftData> _rows = new List<GiftData>();

	protected override void ParseData(string _text)
	{
		_rows.AddRange(ParseRows<GiftData>(_text));
	}

	protected override void ClearData()
	{
		_rows.Clear();
	}
}
