/// <summary>
/// Weapons: each gives its holder one skill.
/// </summary>
public class RefWeaponList : RefDictBase<WeaponData>
{
	protected override int GetKey(WeaponData _row)
	{
		return _row.Id;
	}

	/// <summary>
	/// True when the skill is the skill of some weapon.
	/// </summary>
	public bool IsWeapon(string _skillId)
	{
		return refList.Exists(r => r.SkillId == _skillId);
	}
}
