using System.Collections.Generic;

/// <summary>
/// Skills by id with their tags (Projectile, Channel, Move...).
/// </summary>
public class RefSkillList : RefBase
{
	private Dictionary<int, RefSkill> _dict = new Dictionary<int, RefSkill>();

	protected override void ParseData(string _text)
	{
		List<RefSkill> _rows = ParseRows<RefSkill>(_text);
		for (int i = 0; i < _rows.Count; i++)
		{
			_dict[_rows[i].skillId] = _rows[i];
		}
	}

	protected override void ClearData()
	{
		_dict.Clear();
	}

	public RefSkill GetRefSkillBySkillId(int _skillId)
	{
		RefSkill _data;
		_dict.TryGetValue(_skillId, out _data);
		return _data;
	}
}
