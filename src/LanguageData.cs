/// <summary>
/// One text of RefLanguageList in the three languages.
/// </summary>
public class LanguageData
{
	public int Id;
	public string Chinese;
	public string English;
	/// <summary>
	/// Traditional Chinese.
	/// </summary>
	public string Chinese2;
}
