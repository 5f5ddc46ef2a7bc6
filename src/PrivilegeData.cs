/// <summary>
/// One privilege level of RefPrivilegeList.
/// </summary>
public class PrivilegeData
{
	/// <summary>
	/// 100 + level for gain rows, 200 + level for discount rows.
	/// </summary>
	public int id;
	/// <summary>
	/// 1 gain (gold income), 0 discount (hero prices).
	/// </summary>
	public int itemType;
	/// <summary>
	/// Diamond price of the level.
	/// </summary>
	public int currencyGD;
	/// <summary>
	/// The income raise or price cut of the level as a fraction (0.1 is 10%).
	/// </summary>
	public float currencyGDIncome;
	/// <summary>
	/// Language id of the name, with {0} for the level.
	/// </summary>
	public int nameId;

	public string GetName()
	{
		return string.Format(BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(nameId), id % 100);
	}
}
