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

	/// <summary>
	/// A random skill whose tags name the kind (compared without case), for a skill bean; null when
	/// no skill has that tag.
	/// </summary>
	public RefSkill GetRandomSkillForBean(MySkillType _type)
	{
		List<RefSkill> _matches = new List<RefSkill>();
		foreach (RefSkill _skill in _dict.Values)
		{
			if (_skill.skillTag != null && _skill.skillTag.ToLowerInvariant().Contains(_type.ToString().ToLowerInvariant()))
			{
				_matches.Add(_skill);
			}
		}
		if (_matches.Count == 0)
		{
			return null;
		}
		return _matches[UnityEngine.Random.Range(0, _matches.Count)];
	}
}
