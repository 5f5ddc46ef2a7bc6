using System.Collections.Generic;

/// <summary>
/// Diamond packs and the remove-ads item of the shop.
/// </summary>
public class RefShopList : RefBase
{
	private List<ShopData> _rows = new List<ShopData>();

	protected override void ParseData(string _text)
	{
		_rows.AddRange(ParseRows<ShopData>(_text));
	}

	protected override void ClearData()
	{
		_rows.Clear();
	}
}
