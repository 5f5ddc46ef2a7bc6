using UnityEngine;

/// <summary>
/// The game's texts by language id, in the three languages the settings offer.
/// </summary>
public class RefLanguageList : RefDictBase<LanguageData>
{
	protected override int GetKey(LanguageData _row)
	{
		return _row.Id;
	}

	/// <summary>
	/// The text of _id in GameDataManager.SystemLanguage ("Chinese", "English" or "Chinese2");
	/// an empty text falls back to English. An unknown id gives the id itself.
	/// </summary>
	public string GetNewLanguage(int _id)
	{
		LanguageData _data;
		if (!_dict.TryGetValue(_id, out _data))
		{
			Debug.LogWarning("RefLanguageList: no text for id " + _id);
			return _id.ToString();
		}
		string _text;
		switch (GameDataManager.SystemLanguage)
		{
			case "Chinese":
				_text = _data.Chinese;
				break;
			case "Chinese2":
				_text = _data.Chinese2;
				break;
			default:
				_text = _data.English;
				break;
		}
		if (string.IsNullOrEmpty(_text))
		{
			_text = _data.English;
		}
		return _text ?? string.Empty;
	}
}
