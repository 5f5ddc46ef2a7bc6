/// <summary>
/// One pair of wings of RefWingsList.
/// </summary>
public class WingsData
{
	public int Id;
	/// <summary>
	/// How the wings are got: 1 gold, 2 diamonds, 3 and 4 a number of watched videos, 5 a
	/// sign-in reward.
	/// </summary>
	public new int GetType;
	/// <summary>
	/// The gold or diamond price, or the number of videos.
	/// </summary>
	public int GetTypeParam;
	/// <summary>
	/// 1 raises offline income, 2 raises battle gold.
	/// </summary>
	public int Buff1Type;
	/// <summary>
	/// The raise in percent.
	/// </summary>
	public int Buff1Param;
	/// <summary>
	/// Pool / resource name of the wings effect.
	/// </summary>
	public string ResName;
	public int NameId;
	/// <summary>
	/// Language id of the buff text, with {0} for Buff1Param.
	/// </summary>
	public int DesId;
	/// <summary>
	/// Language id of how to get the wings, with {0} for GetTypeParam where it has a number.
	/// </summary>
	public int ConditionDesId;

	public string GetResName()
	{
		return ResName;
	}

	public string GetWingsName()
	{
		return BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(NameId);
	}

	public string GetWingsDes()
	{
		return string.Format(BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(DesId), Buff1Param);
	}

	/// <summary>
	/// A format text: the caller fills {0} with the price or video count.
	/// </summary>
	public string GetConditionDes()
	{
		return BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(ConditionDesId);
	}
}
