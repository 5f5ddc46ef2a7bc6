/// <summary>
/// One weapon of RefWeaponList.
/// </summary>
public class WeaponData
{
	public int Id;
	/// <summary>
	/// The skill the weapon casts.
	/// </summary>
	public string SkillId;
}
