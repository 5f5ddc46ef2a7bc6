using System.Collections.Generic;

/// <summary>
/// Heroes of the merge board, one row per level: Id is the level (1..refList.Count) and also
/// the hero id.
/// </summary>
public class RefModelList : RefBase
{
	public List<ModelData> refList = new List<ModelData>();
	private Dictionary<int, ModelData> _dict = new Dictionary<int, ModelData>();

	protected override void ParseData(string _text)
	{
		refList.AddRange(ParseRows<ModelData>(_text));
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
	public ModelData GetDataByID(int _id)
	{
		ModelData _data;
		_dict.TryGetValue(_id, out _data);
		return _data;
	}
}
