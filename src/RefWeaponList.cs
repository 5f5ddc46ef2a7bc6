using System.Collections.Generic;

/// <summary>
/// Weapons: each gives its holder one skill.
/// </summary>
public class RefWeaponList : RefBase
{
	public List<WeaponData> refList = new List<WeaponData>();
	private Dictionary<int, WeaponData> _dict = new Dictionary<int, WeaponData>();

	protected override void ParseData(string _text)
	{
		refList.AddRange(ParseRows<WeaponData>(_text));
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
	public WeaponData GetDataByID(int _id)
	{
		WeaponData _data;
		_dict.TryGetValue(_id, out _data);
		return _data;
	}

	/// <summary>
	/// True when the skill is the skill of some weapon.
	/// </summary>
	public bool IsWeapon(string _skillId)
	{
		for (int i = 0; i < refList.Count; i++)
		{
			if (refList[i].SkillId == _skillId)
			{
				return true;
			}
		}
		return false;
	}
}
