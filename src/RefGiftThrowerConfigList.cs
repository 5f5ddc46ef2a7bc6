using System.Collections.Generic;

/// <summary>
/// Airdrop and gift settings by egg level (the player's highest hero level, at least 3).
/// </summary>
public class RefGiftThrowerConfigList : RefDictBase<GiftThrowerConfig>
{
	public Dictionary<int, GiftThrowerConfig> refDict
	{
		get { return _dict; }
	}

	protected override int GetKey(GiftThrowerConfig _row)
	{
		return _row.Id;
	}
}
