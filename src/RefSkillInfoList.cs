using System.Collections.Generic;

/// <summary>
/// The numbers of the event skills by id. The table is not in MgrRefData's load list: it is read on
/// first use.
/// </summary>
public class RefSkillInfoList : RefBase
{
	private Dictionary<int, RefSkillInfo> _dict = new Dictionary<int, RefSkillInfo>();

	protected override void ParseData(string _text)
	{
		List<RefSkillInfo> _rows = ParseRows<RefSkillInfo>(_text);
		for (int i = 0; i < _rows.Count; i++)
		{
			_dict[_rows[i].skillId] = _rows[i];
		}
	}

	protected override void ClearData()
	{
		_dict.Clear();
	}

	public RefSkillInfo GetRefSkillInfoBySkillId(int _skillId)
	{
		if (!IsLoaded)
		{
			Init();
		}
		RefSkillInfo _data;
		_dict.TryGetValue(_skillId, out _data);
		return _data;
	}
}
