using System.Collections.Generic;

/// <summary>
/// Sectors of the lottery wheel with their weights out of 1000.
/// </summary>
public class RefLotteryList : RefBase
{
	private List<LotteryData> _rows = new List<LotteryData>();

	protected override void ParseData(string _text)
	{
		_rows.AddRange(ParseRows<LotteryData>(_text));
	}

	protected override void ClearData()
	{
		_rows.Clear();
	}
}
