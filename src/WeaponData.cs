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
	/// <summary>
	/// Kind of weapon: 2 casts without the charge effect on the hand.
	/// </summary>
	public int WponType;
}
