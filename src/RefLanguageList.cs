using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's texts by language id, in the three languages the settings offer.
/// </summary>
public class RefLanguageList : RefBase
{
	private Dictionary<int, LanguageData> _dict = new Dictionary<int, LanguageData>();

	protected override void ParseData(string _text)
	{
		List<LanguageData> _rows = ParseRows<LanguageData>(_text);
		for (int i = 0; i < _rows.Count; i++)
		{
			_dict[_rows[i].Id] = _rows[i];
		}
	}

	protected override void ClearData()
	{
		_dict.Clear();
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
