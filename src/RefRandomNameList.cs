using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Names for the player to pick and for robots. Names handed out are not handed out again until
/// Reset (a new battle) or until every name has been used.
/// </summary>
public class RefRandomNameList : RefListBase<RandomNameData>
{
	private HashSet<int> _usedIds = new HashSet<int>();

	protected override void ClearData()
	{
		base.ClearData();
		_usedIds.Clear();
	}

	/// <summary>
	/// A random name not handed out since the last Reset; empty when the table is empty.
	/// </summary>
	public string GetRandomNewName()
	{
		if (refList.Count == 0)
		{
			return string.Empty;
		}
		if (_usedIds.Count >= refList.Count)
		{
			_usedIds.Clear();
		}
		List<RandomNameData> _free = new List<RandomNameData>();
		for (int i = 0; i < refList.Count; i++)
		{
			if (!_usedIds.Contains(refList[i].Id))
			{
				_free.Add(refList[i]);
			}
		}
		RandomNameData _pick = _free[Random.Range(0, _free.Count)];
		_usedIds.Add(_pick.Id);
		return _pick.Name;
	}

	/// <summary>
	/// Makes every name available again.
	/// </summary>
	public void Reset()
	{
		_usedIds.Clear();
	}
}
