/// <summary>
/// One row of AIConfigList.
/// </summary>
public class AIConfigData
{
	public int Id;
	/// <summary>
	/// AIDataList ids separated by "|".
	/// </summary>
	public string AIDataIds;
}
