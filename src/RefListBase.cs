using System.Collections.Generic;

/// <summary>
/// A table kept as its rows in file order.
/// </summary>
public abstract class RefListBase<TRow> : RefBase
{
	public List<TRow> refList = new List<TRow>();

	protected override void ParseData(string _text)
	{
		refList.AddRange(ParseRows<TRow>(_text));
	}

	protected override void ClearData()
	{
		refList.Clear();
	}
}

/// <summary>
/// A table whose rows are also found by an int key; of rows with the same key the last one counts.
/// </summary>
public abstract class RefDictBase<TRow> : RefListBase<TRow>
{
	protected Dictionary<int, TRow> _dict = new Dictionary<int, TRow>();

	/// <summary>
	/// The key of a row.
	/// </summary>
	protected abstract int GetKey(TRow _row);

	protected override void ParseData(string _text)
	{
		base.ParseData(_text);
		for (int i = 0; i < refList.Count; i++)
		{
			_dict[GetKey(refList[i])] = refList[i];
		}
	}

	protected override void ClearData()
	{
		base.ClearData();
		_dict.Clear();
	}

	/// <summary>
	/// The row with this key, or null.
	/// </summary>
	public TRow GetDataByID(int _id)
	{
		TRow _data;
		_dict.TryGetValue(_id, out _data);
		return _data;
	}
}
