using System.Collections.Generic;

/// <summary>
/// Wings the hero can wear, Id 1..refList.Count (0 is no wings).
/// </summary>
public class RefWingsList : RefBase
{
	public List<WingsData> refList = new List<WingsData>();
	private Dictionary<int, WingsData> _dict = new Dictionary<int, WingsData>();

	protected override void ParseData(string _text)
	{
		refList.AddRange(ParseRows<WingsData>(_text));
		for (int i = 0; i < refList.Count; i++)
		{
			_dict[refList[i].Id] = refList[i];
		}
	}

	protected override void ClearData()
	{
		refList.Clear();
		_dict.Clear();
	}

	/// <summary>
	/// The row with this Id, or null.
	/// </summary>
	public WingsData GetDataByID(int _id)
	{
		WingsData _data;
		_dict.TryGetValue(_id, out _data);
		return _data;
	}
}
