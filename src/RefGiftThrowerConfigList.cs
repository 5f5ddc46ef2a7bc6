using System.Collections.Generic;

/// <summary>
/// Airdrop and gift settings by egg level (the player's highest hero level, at least 3).
/// </summary>
public class RefGiftThrowerConfigList : RefBase
{
	public Dictionary<int, GiftThrowerConfig> refDict = new Dictionary<int, GiftThrowerConfig>();

	protected override void ParseData(string _text)
	{
		List<GiftThrowerConfig> _rows = ParseRows<GiftThrowerConfig>(_text);
		for (int i = 0; i < _rows.Count; i++)
		{
			refDict[_rows[i].Id] = _rows[i];
		}
	}

	protected override void ClearData()
	{
		refDict.Clear();
	}
}
