using System.Collections.Generic;

/// <summary>
/// Privileges bought with diamonds, one row per level: gain rows (itemType 1, id 100 + level)
/// raise gold income, discount rows (itemType 0, id 200 + level) lower hero prices.
/// </summary>
public class RefPrivilegeList : RefDictBase<PrivilegeData>
{
	protected override int GetKey(PrivilegeData _row)
	{
		return _row.id;
	}

	/// <summary>
	/// All rows by id: the gain levels, then the discount levels.
	/// </summary>
	public List<PrivilegeData> GetListSort()
	{
		List<PrivilegeData> _list = new List<PrivilegeData>(refList);
		_list.Sort((a, b) => a.id.CompareTo(b.id));
		return _list;
	}

	/// <summary>
	/// All rows in shop order: by level, the gain row before the discount row of the same level.
	/// </summary>
	public List<PrivilegeData> GetListSort2()
	{
		List<PrivilegeData> _list = new List<PrivilegeData>(refList);
		_list.Sort((a, b) =>
		{
			int _levelA = a.id % 100;
			int _levelB = b.id % 100;
			if (_levelA != _levelB)
			{
				return _levelA.CompareTo(_levelB);
			}
			return b.itemType.CompareTo(a.itemType);
		});
		return _list;
	}
}
