using System.Collections.Generic;

/// <summary>
/// Skills by id with their tags (Projectile, Channel, Move...).
/// </summary>
public class RefSkillList : RefDictBase<RefSkill>
{
	protected override int GetKey(RefSkill _row)
	{
		return _row.skillId;
	}

	public RefSkill GetRefSkillBySkillId(int _skillId)
	{
		return GetDataByID(_skillId);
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
