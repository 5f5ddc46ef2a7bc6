/// <summary>
/// One country of RefCountryList.
/// </summary>
public class CountryData
{
	public int Id;
	/// <summary>
	/// Two-letter country code, also the sprite name of the flag.
	/// </summary>
	public string ShortName;
}
