using UnityEngine;

/// <summary>
/// Countries the player can show as a flag. The chosen one is kept in PlayerPrefs.
/// </summary>
public class RefCountryList : RefListBase<CountryData>
{
	private const string LocalCountryKey = "RefCountryList_LocalCountry";

	/// <summary>
	/// The ShortName of the player's country: the saved one, else the first in the table.
	/// </summary>
	public string GetLocalCountry()
	{
		string _saved = PlayerPrefs.GetString(LocalCountryKey, string.Empty);
		if (!string.IsNullOrEmpty(_saved))
		{
			return _saved;
		}
		if (refList.Count > 0)
		{
			return refList[0].ShortName;
		}
		return string.Empty;
	}

	/// <summary>
	/// Saves the player's country by ShortName. An empty name is ignored.
	/// </summary>
	public void SetLocalCountry(string _shortName)
	{
		if (string.IsNullOrEmpty(_shortName))
		{
			return;
		}
		PlayerPrefs.SetString(LocalCountryKey, _shortName);
		PlayerPrefs.Save();
	}
}
